/*
 * Steers an enemy toward the player's x position through its Motor. A coroutine started in Start
 * picks a direction every moveAgainAfter seconds, and Update applies that direction to the Motor
 * every frame. The coroutine loop ends once the player reference is null.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyController : MonoBehaviour
{	
	private Direction direction;
	private GameObject player;
	
	private Motor motor;
	public bool shouldObstructPlayer;
	public float moveAgainAfter;
	
	public void Start () 
	{
		player = GameObject.FindGameObjectWithTag("Player");
		motor = GetComponent(typeof(Motor)) as Motor;
		direction = Direction.None ;
		
		if ( player == null ) 
			Debug.LogWarning("No obj with tag Player!!!");
		
		StartCoroutine(MoveTowardsPlayer());
	}
	
	public void Update ()
	{
		switch ( direction )
		{
			case Direction.None	:	motor.ResetRotation();
									break;
			case Direction.Left	: 	motor.MoveLeft();
									break;
			case Direction.Right : 	motor.MoveRight();
									break;
		}
	}
	
	public IEnumerator MoveTowardsPlayer()
	{
		while ( player != null )
		{
			if ( shouldObstructPlayer == true )
			{
				float playerPositionX = player.transform.position.x;
				float myPositionX = this.transform.position.x;
				
				// Uses exact float equality, so None comes up only when both x values match. With
				// shouldObstructPlayer off, the direction is always None and the model eases back
				// to level.
				if ( playerPositionX == myPositionX )
					direction = Direction.None;
				else if ( playerPositionX < myPositionX )
					direction = Direction.Left;
				else
					direction = Direction.Right;
			}	
			else
				direction = Direction.None;
			
			yield return new WaitForSeconds( moveAgainAfter );
		}
	}
}
