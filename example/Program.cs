// The start: the host's part. It loads Splash and plays one run through, delivering the frames,
// clicks, key presses, trigger contacts and native messages that the engine and the activity would.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.Register();
Random.InitState(1);
SceneManager.LoadScene("Splash");
while (SceneManager.loadedScene != "MainMenu")
    Engine.Frame();

GameObject cms = GameObject.Find("ZenvirixCMS");
cms.SendMessage("OnCMSReady", "true");
cms.SendMessage("BannerStatus", "Ready");
GameObject.Find("MusicButton").GetComponent<MusicButton>().MusicButtonClicked();
GameObject.Find("SoundButton").GetComponent<SoundButton>().SoundButtonClicked();
GameObject.Find("PlayButton").GetComponent<RetryButton>().RetryButtonClicked();
Engine.Frame();

// The player climbs, moved by the host as physics would, and meets what lies on the way.
GameObject player = GameObject.Find("Player");
GameObject view = GameObject.Find("Main Camera");
Collider2D body = player.GetComponent<Collider2D>();
for (int step = 1; step <= 20; step++)
{
    player.transform.position = new Vector3(0f, step, 0f);
    Engine.Frame();
}
foreach (CarrotPickupScript carrot in Object.FindObjectsOfType<CarrotPickupScript>())
    carrot.gameObject.SendMessage("OnTriggerEnter2D", body);
GameObject.Find("PointGate").SendMessage("OnTriggerEnter2D", body);
GameObject.Find("Head").SendMessage("OnTriggerEnter2D", GameObject.Find("Ground").GetComponent<Collider2D>());
view.SendMessage("OnTriggerEnter2D", GameObject.Find("Background").GetComponent<Collider2D>());
Engine.Frame();
System.Console.WriteLine("Score label: " + GameObject.Find("ScoreText").GetComponent<Text>().text + ", camera at " + view.transform.position);

Input.Press(KeyCode.Escape);
Engine.Frame();
System.Console.WriteLine("Paused: " + LevelManager.gamePaused + ", time scale " + Time.timeScale);
Input.Press(KeyCode.Escape);
Engine.Frame();
System.Console.WriteLine("Paused: " + LevelManager.gamePaused + ", time scale " + Time.timeScale);

// The player falls into the camera's death zone.
player.transform.position = new Vector3(0f, view.transform.position.y - 6f, 0f);
view.SendMessage("OnTriggerEnter2D", body);
System.Console.WriteLine("Game over: score " + GameObject.Find("GameOverScoreText").GetComponent<Text>().text
    + ", best score " + GameObject.Find("BestScoreText").GetComponent<Text>().text);
Engine.Frame();

GameObject.Find("RetryButton").GetComponent<RetryButton>().RetryButtonClicked();
Engine.Frame();
System.Console.WriteLine("Level again: score " + LevelManager.scoreTextComponent.text + ", paused " + LevelManager.gamePaused);
