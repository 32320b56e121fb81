// The Level1..Level50 scenes and their prefabs.
using UnityEngine;

public static class LevelScene
{
    public static void RegisterPrefabs() { }
    public static void Scene(int level) { }
}
