/*
 * Runs a play session. While gameOn it spawns pooled coins at x 100 on a randomized schedule and
 * instantiates honey every 5 to 10 seconds. It keeps score, speed, multiplier and health, and
 * reports game over to GameManager when health runs out. Background and shape spawns start with
 * the first coin and continue through ModifyTimes. NewGame resets counters and timers, and
 * FlushPools hides everything taken from the three pools.
 */
using UnityEngine;
using System.Collections;

public class master : MonoBehaviour {
	
	private int score = 0;
	public GameObject[] groundObjects;
	public GameObject[] coins;
	public GameObject[] honey;
	public GameObject[] bgObjects;
	public Texture2D[] healthPictures;
	
	public float coinTime = 0.1f;
	public float honeyTime = 10f;
	public float shapeTime;
	public float bgTime;
	public int speed;
	
	public int health = 3;
	GameObject healthIndicator;
	private hahmo1 playerChar;
	
	private ArrayList objects = new ArrayList();
	
	public bool gameOn = true;
	
	public GameObject textMesh;
	private TextMesh scoreText;
	
	public GUISkin customSkin;
	
	public GameManager gameManager;
	private int multiplier = 1;
 
 	public AudioClip oneUpSound;
 
 	public BGPool bgPool;
 	public BGPool shapePool;
 	public BGPool coinPool;
 	
 	private GameObject activeObjects;
 	
 	public int healthCollected = 1;
 	
 	bool first = true;
	
	void Start(){
		healthIndicator = GameObject.Find("health");
		scoreText = GameObject.Find("scorez").GetComponent("TextMesh") as TextMesh;
		playerChar = GameObject.Find("character").GetComponent("hahmo1") as hahmo1;
		activeObjects = GameObject.Find("ActiveObjects");
		
		UpdateHealth();
		speed = 1;
		
		bgPool = GameObject.Find("BGPool").GetComponent("BGPool") as BGPool;
		shapePool = GameObject.Find("ShapePool").GetComponent("BGPool") as BGPool;
		coinPool = GameObject.Find("CoinPool").GetComponent("BGPool") as BGPool;
	}
	
	void Update () {
		if (gameOn){
			// shapeTime is only advanced here; shapes are spawned by CreateShape.
			if(Time.time >= shapeTime){
				shapeTime += Random.Range(1f, 4f);
			}
			
			// Coins come from coinPool, yet the coins array must be non-empty for any coin to
			// spawn. When pop returns nothing, only the timer advances.
			if(coins.Length != 0 && Time.time >= coinTime){
				float yPos = Random.Range(1f, 20f);
				GameObject popObject = coinPool.pop(activeObjects);
				if(popObject){ popObject.transform.position = new Vector3(100, yPos, 0); }
				
				// speed / 20 is integer division, so the maximum gap changes in steps. Speeds 1-19
				// give (1-log10 1)/1.5 ≈ 0.67 s, speeds 20-39 give (1-0.301)/1.5 ≈ 0.47 s, and
				// speeds 180-199 give 0.
				coinTime += Random.Range(
					0, 
					(1f - Mathf.Log10(speed / 20 + 1)) / 1.5f);
				
				// The first coin after Start or NewGame also spawns one background and one shape.
				if (first){
					CreateBG();
					CreateShape();
					first = false;
				}
				
			}
			
			if(honey.Length != 0 && Time.time >= honeyTime){
				float yPos = Random.Range(1f, 20f);
				// Honey is instantiated rather than pooled, but it is parented under ActiveObjects
				// like the pooled items.
				GameObject tempObject = (GameObject) Instantiate(honey[Random.Range(0, honey.Length)], new Vector3(100, yPos, 0), Quaternion.identity);
				tempObject.transform.parent = activeObjects.transform;
				honeyTime += Random.Range(5f, 10f);
			}
			
		}
		
		// This runs even when gameOn is false.
		if(Time.time >= bgTime){
			bgTime += 1;
		}
	}
	
	
	void CreateBG(){
		float zPos = Random.Range(15f, 20f);
		GameObject popObject = bgPool.pop(activeObjects);
		if(!popObject){return;}
		
		popObject.transform.position = new Vector3(120, 0, zPos);
	}
	
	void CreateShape(){
		GameObject popObject = shapePool.pop(activeObjects);
		// Shapes land at x 70 plus a random integer from 2 up to, but not including, speed*2+50.
		// At speed 1 that puts them between 72 and 121.
		if(popObject){ popObject.transform.position = Vector3.right * (70 + Random.Range(2, speed*2 + 50)); }
	}
	
	//Text drawers
	void UpdateScore(){
		if(scoreText){
			scoreText.text = "" + score;
		}
	}
	
	public void addScore(int newScore){
		score += newScore * multiplier;
		UpdateScore();
	}
	
	public void SpeedUp(int howMuch){
		// The change is skipped when it would leave speed at 0 or below, so speed stays at least 1
		// after NewGame.
		if(speed + howMuch > 0){ speed += howMuch; }
		
		if(gameOn) UpdateScore();
		
		if(howMuch < 0){
			// Halving rounds up: 5 becomes 3, 2 becomes 1, and 1 stays 1.
			multiplier = multiplier/2 + multiplier % 2;
			if (multiplier < 1){ multiplier = 1; }
			multiplierText(transform.position, Color.red);
			
		}
		else{
			multiplier++;
			
			// healthCollected starts at 1, so the first bonus health comes after four speed-ups.
			// After the reset to 0, each later bonus takes five.
			healthCollected++;
			if(healthCollected % 5 == 0){ 
				AddHealth(1); 
				playerChar.Sparkle();
				healthCollected = 0;
			}
		}
		
		UpdateScore();
	}
	
	public void AddHealth(int howMuch){
		health += howMuch;
		UpdateScore();
		
		if (howMuch > 0 && gameManager.notMute){
			// The sound plays even when health is already at the cap of 5.
			AudioSource.PlayClipAtPoint(oneUpSound, transform.position);
		}
		
		if (health <= 0){
			GameOver();
		}
		else if (health > 5){
			health = 5;
		}
		UpdateHealth();
	}
	
	/// <summary>
	/// Spawns the textMesh prefab under ActiveObjects showing the current multiplier, such as x3.
	/// The overload below also tints the text's material.
	/// </summary>
	public void multiplierText(Vector3 position){
		GameObject tempObject = (GameObject) Instantiate(textMesh, position, Quaternion.identity );
		tempObject.transform.parent = activeObjects.transform;
		
		TextMesh temp = tempObject.GetComponent("TextMesh") as TextMesh;
		temp.text = "x" + multiplier;
	}
	
	public void multiplierText(Vector3 position, Color color){
		GameObject tempObject = (GameObject) Instantiate(textMesh, position, Quaternion.identity );
		tempObject.transform.parent = activeObjects.transform;
		
		TextMesh temp = tempObject.GetComponent("TextMesh") as TextMesh;
		tempObject.renderer.material.color = color;
		temp.text = "x" + multiplier;
	}
	
	void GameOver(){
		gameOn = false;
		gameManager.GameOver(score);
	}
	
	public void AddObject(Shape newObject){
		// Removing an item that is not in the list does nothing.
		objects.Add(newObject); 
	}
	
	public void RemoveObject(Shape toRemove){
		objects.Remove(toRemove);
	}
	
	/// <summary>
	/// Spawn timers are set relative to now: coins and shapes one second out, honey ten. Setting
	/// first = true lets the next coin restart the background and shape spawns.
	/// </summary>
	public void NewGame(){
		score = 0;
		speed = 1;
		health = 3;
		multiplier = 1;
		first = true;
		
		UpdateScore();
		
		shapeTime = Time.time + 1f;
		coinTime = Time.time + 1f;
		honeyTime = Time.time + 10f;
		
		gameOn = true;
		
		if(playerChar){ playerChar.ResetPos(); }
		
		UpdateHealth();
		
		healthCollected = 1;
		
		GameObject BGSystem = GameObject.Find("BGSystem");
			if(BGSystem){
				for(int i = 0; i < BGSystem.transform.GetChildCount(); i++){
					BGSystem.transform.GetChild(i).SendMessage("Reset");
				}
		}
	}
	
	/// <summary>
	/// Each pool object is deactivated together with all its children, then only its own root is
	/// switched back on. This leaves every pooled child inactive while the pool stays usable.
	/// </summary>
	public void FlushPools(){
		bgPool.gameObject.SetActiveRecursively(false);
		bgPool.gameObject.active = true;
	
		coinPool.gameObject.SetActiveRecursively(false);
		coinPool.gameObject.active = true;
	
		shapePool.gameObject.SetActiveRecursively(false);
		shapePool.gameObject.active = true;
	}
	
	private void UpdateHealth(){
		// The picture index is health-1, so health 3 shows healthPictures[2]. Values outside
		// 1..Length leave the picture unchanged.
		if(health <= healthPictures.Length && health > 0 && healthIndicator){
			healthIndicator.renderer.material.mainTexture = healthPictures[health-1];
		}
	}
	
	/// <summary>
	/// Type 0 spawns a shape. Type 1 pushes bgTime 0.01-0.2 s ahead and spawns a background.
	/// </summary>
	public void ModifyTimes(int type){
		if(type == 0){
			CreateShape();
		}
		else if(type == 1){
			bgTime = Time.time + Random.Range(0.01f, 0.2f);
			CreateBG();
		}
	}
}
