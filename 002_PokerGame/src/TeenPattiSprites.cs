using UnityEngine;

public class TeenPattiSprites : MonoBehaviour {
    /// <summary>
    /// The last instance to wake becomes the shared one. Destroying that one leaves Instance null
    /// until another wakes.
    /// </summary>
    static TeenPattiSprites instance;
    public static TeenPattiSprites Instance
    {
        get
        {
            return instance;
        }
    }

    public Sprite[] redNumbers;
    public Sprite[] blackNumbers;
    public Sprite[] suites;
    void Awake()
    {
        instance = this;
    }
    void OnDestroy() {
        if (instance == this)
            instance = null;

    }
}
