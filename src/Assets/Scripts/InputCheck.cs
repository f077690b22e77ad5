using UnityEngine;

public class InputCheck : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
