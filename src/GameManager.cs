/*
 * Builds the menu, game and name-input objects at start, gives each a reference back to this
 * manager, then switches between menu and game and swaps which of two looping music sources plays.
 * Each game over starts one coroutine that posts the score with an MD5 hash and another that
 * reloads the leaderboard; they finish later and change only status fields or menu content.
 * StartGame and GameOver depend on the instances and players that Start creates.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using System.Text;

public class GameManager : MonoBehaviour {
	
	public GameObject game;
	public GameObject menu;
	public GameObject nameInputObject;
	
	public master gameMaster;
	public mainMenu menuMaster;
	
	public GameObject activeObjects;
	
	public AudioClip menuMusic, gameMusic;
	GameObject menuMusicPlayer;
	GameObject gameMusicPlayer;
	
	int timesPlayed;
	
	public int scorePlacing;
	public bool notMute = true;
	
	string secretKey = "YOUR_SECRET_KEY";
	string sendScoreUrl = "http://scores.example/honeyescape/sendscore.php?";
	string getScoreUrl = "http://scores.example/honeyescape/getscore.php";
	
	public string scoreSendStatus = "not sent";
	
	void Start() {
		
		Application.targetFrameRate = 60;
		
		GameObject mMenu = Instantiate(menu) as GameObject;
		menuMaster = mMenu.GetComponent("mainMenu") as mainMenu;
		menuMaster.gameManager = this;

		
		GameObject g = Instantiate(game) as GameObject;
		g.name = "master";
		// These children are switched on here even though the whole game object is switched off
		// below; SetActiveRecursively(true) in StartGame turns them on again along with the rest.
		g.transform.FindChild("BGPool").gameObject.active = true;
		g.transform.FindChild("ShapePool").gameObject.active = true;
		g.transform.FindChild("CoinPool").gameObject.active = true;
		g.transform.FindChild("scorez").gameObject.active = true;
		gameMaster = g.GetComponent("master") as master;
		gameMaster.gameManager = this;
		gameMaster.gameObject.SetActiveRecursively(false);
		
		activeObjects = GameObject.Find("ActiveObjects");
		
		GameObject n = Instantiate(nameInputObject) as GameObject;
		n.GetComponent<nameInput>().gameManager = this;
		
		// The game track is set up here but is first played in StartGame.
		menuMusicPlayer = new GameObject("menuMusicPlayer");
		gameMusicPlayer = new GameObject("gameMusicPlayer");
		
		menuMusicPlayer.AddComponent<AudioSource>();
		menuMusicPlayer.audio.clip = menuMusic;
		menuMusicPlayer.audio.loop = true;
		menuMusicPlayer.audio.Play();
		
		gameMusicPlayer.AddComponent<AudioSource>();
		gameMusicPlayer.audio.clip = gameMusic;
		gameMusicPlayer.audio.loop = true;
		
		
		StartCoroutine(GetScores());
	}
	
	void Update(){
		if(Input.GetKey("escape")){
			Application.Quit();
		}
		
	}
	
	public void StartGame() {
		menuMaster.gameObject.SetActiveRecursively(false);
		gameMaster.gameObject.SetActiveRecursively(true);
		gameMaster.NewGame();
		if(timesPlayed > 0){
			gameMaster.FlushPools();
		}
		timesPlayed++;
		gameMusicPlayer.audio.Play();
		menuMusicPlayer.audio.Pause();
		
	}
	public void GameOver(int score) {
		
		StartCoroutine(SendScore(menuMaster.playerName, score));
		StartCoroutine(GetScores());
		
		gameMusicPlayer.audio.Pause();
		menuMusicPlayer.audio.Play();
		
		// Each Remove must take the child out of ActiveObjects (Shape.Remove reparents it to its
		// pool, honecomb detaches it), or the child count never falls and this loop does not end.
		while (activeObjects.transform.childCount > 0 ){
				activeObjects.transform.GetChild(0).SendMessage("Remove");
		}
		
		menuMaster.gameObject.SetActiveRecursively(true);
		gameMaster.gameObject.SetActiveRecursively(false);
		menuMaster.ShowScore(score);
	}
	
	public void SetName(string name){
		menuMaster.GetComponentInChildren<intro_animation>().frame = 0;
		menuMaster.playerName = name;
	}
	
	/// <summary>
	/// notMute also gates the one-shot clips that coins and the player play, so muting silences
	/// effects as well as music.
	/// </summary>
	public void MuteAudio(bool mute){
		if(mute){
			notMute = false;
			gameMusicPlayer.audio.volume = 0;
			menuMusicPlayer.audio.volume = 0;
		}else{
			notMute = true;
			gameMusicPlayer.audio.volume = 1;
			menuMusicPlayer.audio.volume = 1;
		}
	}
	
	/// <summary>
	/// The full reply goes to the leaderboard, and its second space-separated token, parsed as an
	/// int, becomes the high score; for a reply starting "1 250" the high score is 250.
	/// </summary>
	public IEnumerator GetScores (){
		WWW hs_get = new WWW(getScoreUrl);
		yield return hs_get;
		if(hs_get.error != null){
			Debug.Log("HS Error: " + hs_get.error);
		}else{
			menuMaster.UpdateLeaderBoards(hs_get.text);
            string[] split = hs_get.text.Split(' ');
            print(split[1]);
            menuMaster.UpdateHiScore(int.Parse(split[1]));
		}
	}
	
	// remember to use StartCoroutine when calling this function!
	IEnumerator SendScore (string name, int score){
		
		scoreSendStatus = "Sending...";
		// The name is hashed unescaped, in the order name, score, key; for example, name "bee"
		// with score 12 hashes "bee12" followed by the key.
		string hash = Md5Sum(name + score + secretKey);
		
		string post_url = sendScoreUrl + 
			"name=" + WWW.EscapeURL(name) +
			"&score=" + score + 
			"&hash=" + hash;
		
		WWW hs_post = new WWW(post_url);
		yield return hs_post; // Wait until the download is done
		
		if (hs_post.error != null){
			scoreSendStatus = hs_post.error;
		}else{
			print(hs_post.text); // if there's no error, report the results
			
			scoreSendStatus = "Sent!";
		}
	}
	
	/// <summary>
	/// Returns the MD5 of the UTF-8 bytes as lowercase hex; PadLeft(2) keeps small bytes two digits
	/// wide, so 0x0a becomes "0a" and not "a".
	/// </summary>
	public string Md5Sum(string strToEncrypt)
    {
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // hash bytes
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hash bytes to a string (base 16)
        string hashString = "";

        for (int i = 0; i < hashBytes.Length; i++)
        {
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }
	
}
