using UnityEngine;

public class SplashVideo : MonoBehaviour {

	public string sceneToLoad;
   /// <summary>
   /// Playback pauses Unity until the movie ends or a tap cancels it.
   /// </summary>
   void Start () {
      // Play a fullscreen movie
		Handheld.PlayFullScreenMovie("PelderixSplash.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
  
      // When the movie completes, load the next scene
      Application.LoadLevel(sceneToLoad);
      Debug.Log ("Loading..." + sceneToLoad);
   }
 }
