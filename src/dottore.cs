using UnityEngine;

/// <summary>
/// Holds a Database reference assigned in the Inspector.
/// </summary>
public class dottore : MonoBehaviour
{
    public Database db;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


}
