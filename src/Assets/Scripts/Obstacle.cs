using UnityEngine;

public class Obstacle : MonoBehaviour 
{
	public bool flippable; //can a Random coin be flipped to make left-handed?
	protected bool obstacle_Active; //should this item be moving?
	protected float parallax; //how quickly should this be moving apparantly?
	private Vector3 hiddenPosition = new Vector3(); //where is this object hidden?
    private float scoreBase = 1250f; //how much does this add for score?

    public bool Active { set { obstacle_Active = value; } }
	public virtual float padding { get { return 0f; } } //used to pad the release size
	
	protected virtual void Awake(){
		// The obstacle parks at x = 100 but keeps the y and z it had at Awake.
		hiddenPosition = new Vector3(100f, transform.position.y, transform.position.z);
	}
	
	protected virtual void Update(){
		if (!obstacle_Active){ return; }
		transform.position = 
			new Vector3(transform.position.x - LevelSpooler.Speed * parallax * LevelSpooler.PauseRatio * Time.deltaTime,
						transform.position.y,
						transform.position.z);
		
		// The obstacle packs up only once it is fully past the left edge, allowing for its width
		// and padding.
		if (transform.position.x < -8.5f - Mathf.Abs(transform.localScale.x) - padding){
			PackUpObstacle();
		}
	}
	
	protected virtual void PackUpObstacle(){
		// Score is granted each time an obstacle leaves the screen, not when it spawns.
		ScoreTracker.AddScore(scoreBase);
		obstacle_Active = false;
		LevelSpooler.spooler.FreeObstacle(this);
		transform.position = hiddenPosition;
	}
	
	public virtual void UnpackObstacle(){
		// Parallax is read from z here, so z must be set before unpacking.
		parallax = OceanScenery.GetParallax(transform.position.z);
		if (flippable && Random.value > 0.5f){
			// The flip is relative to the current scale, so orientation carries over between
			// reuses.
			transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
		}
		
		obstacle_Active = true;
	}
	
	public virtual bool IsMine(){ return false; }
}
