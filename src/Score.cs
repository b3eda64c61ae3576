/*
 * Score.Instance holds the last Score to wake; each frame its Text shows amount, e.g. "x 3".
 */
using UnityEngine;

public class Score : MonoBehaviour {

	public static Score Instance;

    public int amount;
    private UnityEngine.UI.Text text;

	public void Awake()
	{
		Instance = this;
        this.text = GetComponent<UnityEngine.UI.Text>();
    }

    public void Update()
    {
        this.text.text = "x "+amount;
    }

}
