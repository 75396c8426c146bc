using UnityEngine;

public class MainTopRight0 : MonoBehaviour {

	/// <summary>
	/// Start runs again on every enable, not only on first activation.
	/// </summary>
	private void OnEnable()
	{
		Start();
	}
	private void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
