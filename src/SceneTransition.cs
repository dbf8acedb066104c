using UnityEngine;

/// <summary>
/// Holds a scene name only; this component never loads scenes itself.
/// </summary>
public class SceneTransition : MonoBehaviour
{
    // The public variable 'targetSceneName' is used to store the name of the scene to be loaded.
    public string targetSceneName;
}
