using UnityEngine;

public class ADGGType : MonoBehaviour
{
    void Awake()
    {
       
    }
    // Use this for initialization
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnEnable()
    {
        // Checks shortly after enabling and hides this object when ggtype is 0, the value that
        // makes ADManager skip every ad call.
        Invoke("iv", 0.01f);
    }

    void iv()
    {
       if(ADManager._instance.ggtype==0)
        {
            gameObject.SetActive(false);
        }
    }
}
