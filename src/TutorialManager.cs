using UnityEngine;

/// <summary>
/// The tutorial scene's lessons; eating the hunted animal ends the hunting lesson.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public static TutorialManager Instance;
    public GameObject CompletePanel;

    void Awake()
    {
        Instance = this;
    }

    public void AnimalIsEaten()
    {
        CompletePanel.SetActive(true);
    }
}
