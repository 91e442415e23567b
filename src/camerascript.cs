/*
 * Shifts the camera from its start position by a scaled player offset after each frame's updates,
 * except while game state is 3.
 */
using UnityEngine;

public class camerascript : MonoBehaviour
{
	public GameObject ground;
	public GameObject player;

	private Vector3 offset;
	private Vector3 camStart;

	void Start ()
	{
		camStart = transform.position;
	}
	
	void LateUpdate ()
	{
		if (setupscene.gameState != 3)
		{
			// A player at x=8, z=3 gives an offset of (2, 0, 4).
			offset = new Vector3 (player.transform.position.x / 4, 0, (5 + player.transform.position.z) / 2);
			transform.position = camStart + offset;
		}
	}
}
