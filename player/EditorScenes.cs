// The LevelEditorMenu and LevelEditor scenes.
using UnityEngine;

public static class EditorScenes
{
    public static void RegisterPrefabs() { }
    public static void BuildMenu() { }
    public static void BuildEditor() { }
}
