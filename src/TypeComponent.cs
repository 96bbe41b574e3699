/*
 * Component with empty Start and Update methods; it does nothing.
 */
using UnityEngine;

public class TypeComponent : MonoBehaviour
{
    
    void Start()
    {
        
    }

    
    void Update()
    {
        
    }
}
