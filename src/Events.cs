/// <summary>
/// The game's Events namespace (imported by StatsRecorder); it holds no types.
/// </summary>
namespace Events
{
}
