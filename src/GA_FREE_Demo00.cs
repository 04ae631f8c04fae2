/*
 * Turns off the animation system's automatic playback, then slides a named panel in and back out,
 * and finally loads the next demo scene.
 */
using UnityEngine;
using System.Collections;

public class GA_FREE_Demo00 : MonoBehaviour 
{
	//################################
	// Monobehaviour Functions
	//################################
	
	// Use this for initialization
	void Awake()
	{
		// Awake runs even while the component is disabled, so this check keeps a disabled copy
		// from changing the shared setting.
		if (this.enabled)
		{
			GUIAnimSystemFREE.Instance.m_AutoAnimation = false;
		}
	}
	
	// Use this for initialization
	void Start()
	{
		StartCoroutine(ShowText(1.0f));
	}
	
	// Update is called once per frame
	void Update() 
	{
	}
	
	//################################
	// Private Functions
	//################################
	
	IEnumerator ShowText(float Delay)
	{
		GameObject go = GameObject.Find("Panel (Middle Center)");
		if (go) GUIAnimSystemFREE.Instance.MoveIn(go.transform,true);
		
		yield return new WaitForSeconds(3.0f);
		if (go) GUIAnimSystemFREE.Instance.MoveOut(go.transform,true);
		
		yield return new WaitForSeconds(Delay/2);
		// The scene loads about 3.5 s after Start when Delay is 1.0 (3.0 plus 0.5). It loads even
		// when the panel was not found.
		Application.LoadLevel("GA FREE - Demo01 (960x600px)");
	}
}
