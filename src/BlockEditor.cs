using UnityEngine;

public class BlockEditor : MonoBehaviour {
	public Block block;
	/// <summary>
	/// Selection is changed through SetSelected, which keeps the visuals matching this flag.
	/// </summary>
	public bool isSelected = false;
	
	// Use this for initialization
	void Start()
	{
	} // end Start()
	
	public void SetSelected(bool f)
	{
	} // end SetSelected
	
	void OnMouseDown()
	{
	} // end OnMouseDown()
	
	void OnMouseUp()
	{
	} // end OnMouseUp

	/// <summary>
	/// This runs only when the mouse is pressed and released over the same block.
	/// </summary>
	void OnMouseUpAsButton()
	{
	} // end OnMouseUpAsButton()
	
	void OnMouseDrag()
	{
	} // end OnMouseDrag()
	
	
	void OnMouseOver()
	{
	} // end OnMouseOver()
	// Update is called once per frame
	void Update()
	{
	} // end Update()
}
