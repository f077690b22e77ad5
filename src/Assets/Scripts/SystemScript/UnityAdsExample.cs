/*
 * Keeps a single instance across scene loads. The first instance to wake is stored and kept, and
 * any later one destroys its own object.
 */
using UnityEngine;

public class UnityAdsExample : MonoBehaviour {


    private static UnityAdsExample mInstance = null;

    public static UnityAdsExample Instance { get { return mInstance; } }

    public void Awake()
    {
        //まだインスタンスがない場合
        if (mInstance == null)
        {
            //インスタンス化
            mInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

    }

  
}
