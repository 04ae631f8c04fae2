/*
 * Both Unity callbacks are empty, so the component adds no behaviour.
 */
using UnityEngine;

public class DMMarkerGround : MonoBehaviour 
{
	private void Start()
	{
	}
	
	private void Update()
	{
	}
}
