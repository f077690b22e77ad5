using UnityEngine;

public class StageObjectCollision : MonoBehaviour
{
    [SerializeField]
    private float checkLength = 1.0f;  //モデルの半径

    // Use this for initialization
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

    //ステージオブジェクトのレングスゲット
    public float CheckLength{ get { return checkLength; } }
}
