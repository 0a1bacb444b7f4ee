using AssemblyCSharp;
using UnityEngine;
using Xunit;

// The scripts share static state (Constants, PlayerPrefs, the scene, the notification center).
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene, with no prefs and the run's flags reset.</summary>
public abstract class SceneTest {
	protected SceneTest () {
		Engine.Reset ();
		PlayerPrefs.DeleteAll ();
		Constants.ResetVariables ();
		Constants.level = 0;
		Constants.isMusicOn = Constants.isSoundOn = false;
	}

	protected static MenuSceneController OpenMenu () {
		MenuSceneController menu = Scenes.BuildMenu ();
		Engine.Step ();
		return menu;
	}

	protected static MainScene OpenMain () {
		MainScene scene = Scenes.BuildMain ();
		Engine.Step ();
		return scene;
	}

	protected static GameObject Spawn (GameObject prefab, float x, float y = 0) {
		return (GameObject)Object.Instantiate (prefab, new Vector3 (x, y, 0), Quaternion.identity);
	}
}
