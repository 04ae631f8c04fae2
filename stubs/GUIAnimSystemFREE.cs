/*
 * Stand-in for the GUI Animator FREE asset's GUIAnimSystemFREE: MoveIn shows the given panel and
 * MoveOut hides it, each with a printed line, without animating; m_AutoAnimation is a plain field.
 */
using UnityEngine;

public class GUIAnimSystemFREE : MonoBehaviour
{
	public static GUIAnimSystemFREE Instance;
	public bool m_AutoAnimation = true;

	void Awake()
	{
		Instance = this;
	}

	public void MoveIn(Transform trans, bool ProcessChildren)
	{
		trans.gameObject.SetActive(true);
		Debug.Log("[GUIAnim] MoveIn " + trans.name);
	}

	public void MoveOut(Transform trans, bool ProcessChildren)
	{
		trans.gameObject.SetActive(false);
		Debug.Log("[GUIAnim] MoveOut " + trans.name);
	}
}
