/// <summary>
/// Callback when a single property on <see cref="SROptions"/> instance is changed.
/// </summary>
public delegate void SROptionsPropertyChanged(object sender, string propertyName);
