/*
 * Adjusts this object's local scale once at start to fit the screen shape. If the screen ratio is
 * within the design margin, nothing changes. Otherwise Utility picks the nearest of five known
 * ratios, and the matching method adds or subtracts a fixed amount on one scale axis, chosen by
 * the isLandscape flag. The offsets are added to whatever scale the object starts with, so they
 * are relative, not absolute values.
 */
using UnityEngine;

public class ObjectTransformation : MonoBehaviour
{
	/// <summary>
	/// Set per object rather than read from the screen; it picks which branch of each Apply method
	/// runs.
	/// </summary>
	public bool isLandscape;
	
	void Start()
	{
		if (Utility.IsSameAsDesignAspectRatio()) {
			return;
		}
		
		// Indices follow the order of Utility's ratio list; for example, a 1024x768 screen rounds
		// to 1.33 and gives index 4, so Apply4To3Transformation runs.
		int aspectRatioIndex = Utility.CalculateAspectRatioIndex();
		
		if (aspectRatioIndex == 0) {
			Apply3To2Transformation();

		} else if (aspectRatioIndex == 1) {
			Apply16To9Transformation();
		
		} else if (aspectRatioIndex == 2) {
			Apply5To3Transformation();

		} else if (aspectRatioIndex == 3) {
			Apply8To5Transformation();
	
		} else if (aspectRatioIndex == 4) {
			Apply4To3Transformation();

		}
	}
	
	void Apply3To2Transformation()
	{
		LogManager.DebugMessage("aspect 3 to 2");
		
		if (isLandscape) {
			Vector3 tempScale = transform.localScale;
			tempScale.y -= 0.085f;
			transform.localScale = tempScale;
		} else {
			Vector3 tempScale = transform.localScale;
			tempScale.y += 0.075f;
			transform.localScale = tempScale;
		}
	}
	
	void Apply16To9Transformation()
	{
		LogManager.DebugMessage("aspect 16 to 9");
		
		if (isLandscape) {
			Vector3 tempScale = transform.localScale;
			tempScale.y += 0.225f;
			transform.localScale = tempScale;
		} else {
			Vector3 tempScale = transform.localScale;
			// In portrait, some ratios change x rather than y, so the adjusted axis differs
			// between branches and methods.
			tempScale.x += 0.225f;
			transform.localScale = tempScale;
		}
	}
	
	void Apply5To3Transformation()
	{
		LogManager.DebugMessage("aspect 5 to 3");

		if (isLandscape) {
			Vector3 tempScale = transform.localScale;
			tempScale.y += 0.19f;
			transform.localScale = tempScale;
		} else {
			Vector3 tempScale = transform.localScale;
			tempScale.x -= 0.025f;
			transform.localScale = tempScale;
		}
	}
	
	void Apply8To5Transformation()
	{
		LogManager.DebugMessage("aspect 8 to 5");
		
		if (isLandscape) {
			Vector3 tempScale = transform.localScale;
			tempScale.y -= 0.034f;
			transform.localScale = tempScale;
		} else {
			Vector3 tempScale = transform.localScale;
			tempScale.y += 0.02f;
			transform.localScale = tempScale;
		}
	}
	
	void Apply4To3Transformation()
	{
		LogManager.DebugMessage("aspect 4 to 3");
		
		if (isLandscape) {
			Vector3 tempScale = transform.localScale;
			tempScale.y -= 0.135f;
			transform.localScale = tempScale;
		} else {
			Vector3 tempScale = transform.localScale;
			tempScale.x += 0.135f;
			transform.localScale = tempScale;
		}
	}
}
