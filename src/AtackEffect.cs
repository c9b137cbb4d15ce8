using UnityEngine;

/// <summary>
/// Holds the object that produced this effect.
/// </summary>
public class AtackEffect : MonoBehaviour
{
    public GameObject Owner;

    // Use this for initialization
    void Start()
    {
    }

    void Update()
    {
    }
}
