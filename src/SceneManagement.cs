/*
 * Static wrapper around Unity's SceneManager for the active scene. It reports the scene's build
 * index and name, and whether it is a level or the tutorial, and passes Load and LoadAsync calls
 * straight through. IsLevel and LevelIndex are both read from the sixth character of the scene
 * name.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public static class SceneManagement
{
  public static int Index   { get { return Active.buildIndex; } }
  public static int LevelIndex
  {
    get
    {
      if (!IsLevel)
        return -1;

      // Reads one digit only: a name with '3' at index 5 gives 3, and a second digit after it is
      // ignored. Returns -1 when the scene is not a level.
      return Int32.Parse(Name[5].ToString());
    }
  }

  public static int SceneCountInBuildSettings   { get { return SceneManager.sceneCountInBuildSettings; } }
  /// <summary>
  /// GetSceneByName searches only loaded scenes, so this matches Index only while Menu is the scene
  /// that is loaded.
  /// </summary>
  public static int MenuIndex                   { get { return SceneManager.GetSceneByName("Menu").buildIndex; } }

  public static int Count
  {
    get
    {
      return SceneManager.sceneCountInBuildSettings;
    }
  }

  public static bool IsLevel
  {
    get
    {
      // Makes sure index 5 exists before it is read.
      if (Name.Length < 6)
        return false;
      
      return Char.IsNumber(Name[5]);
    }
  }

  public static bool IsTutorial
  {
    get
    {
      return "Tutorial" == Name;
    }
  }

  public static string Name
  {
    get {
      return Active.name;
    }
  }

  public static Scene Active { get { return SceneManager.GetActiveScene(); } }

  public static void Load(int sceneBuildIndex)                    { SceneManager.LoadScene(sceneBuildIndex); }
  public static void Load(string sceneName)                       { SceneManager.LoadScene(sceneName); }
  public static void Load(int sceneBuildIndex, LoadSceneMode mode){ SceneManager.LoadScene(sceneBuildIndex, mode); }
  public static void Load(string sceneName, LoadSceneMode mode)	  { SceneManager.LoadScene(sceneName, mode); }

  public static AsyncOperation LoadAsync(int sceneBuildIndex)     		        { return SceneManager.LoadSceneAsync(sceneBuildIndex); }
  public static AsyncOperation LoadAsync(string sceneName)		                  { return SceneManager.LoadSceneAsync(sceneName); }
  public static AsyncOperation LoadAsync(int sceneBuildIndex, LoadSceneMode mode)	{ return SceneManager.LoadSceneAsync(sceneBuildIndex, mode); }
  public static AsyncOperation LoadAsync(string sceneName, LoadSceneMode mode)	  { return SceneManager.LoadSceneAsync(sceneName, mode); }
}
