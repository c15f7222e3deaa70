using UnityEngine;
   
public class WaveEndController : MonoBehaviour {

	public GUITexture BtnGuiTexture;
	public void Awake()
	{
		
	}
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
 	
	public void OnMouseEnter()
	{
		Debug.Log("IM");
	}
	public void OnMouseExit()
	{
	Debug.Log("Out");
	}
	public void OnMouseDown()
	{
		Debug.Log("Clicked");
	}
	public void OnMouseUp()
	{	
		Debug.Log("Unlciked");
	}
}
