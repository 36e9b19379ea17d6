using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene's hub: the HUD, the buttons and the points that the cheetah and its family use, the
/// floating texts, the beef count and the cheetah's respawn.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    [Header("HUD")]
    public Slider PlayerHealthBar;
    public Slider StaminaBar;
    public TextMeshProUGUI Healthtxt;
    public TextMeshProUGUI Staminatxt;
    public TextMeshProUGUI BeefTxt;
    public GameObject BloodPanel;
    public GameObject GameplayPanel;
    [Header("Buttons")]
    public Image RunButton;
    public Image JumpButton;
    public Image CallButton;
    public Image Eatbutton;
    public Image DrinkButton;
    public Image PickUpButton;
    public Sprite RunButtonSprite;
    public Sprite BeefSprite;
    [Header("Points")]
    public Transform EatPos;
    public Transform CheetahMouth;
    public Transform CatPointGaezelle;
    public Transform CatchPointWolf;
    public Transform CatchPointBoar;
    public Transform CatchPointRabbit;
    public Transform CatchPointStag;
    public Transform FamilyCall;
    public Transform Animals;
    public Transform RespawnPoint;
    public bool Animate;

    void Awake()
    {
        Instance = this;
    }

    public void FloatTextInfo(string Text, Transform Target, Color TextColor)
    {
        TextMeshProUGUI Info = FloatAt("FloatText", Target).AddComponent<TextMeshProUGUI>();
        Info.text = Text;
        Info.color = TextColor;
    }

    public void FloatBeef(Transform Target)
    {
        FloatAt("FloatBeef", Target).AddComponent<Image>().sprite = BeefSprite;
    }

    /// <summary>
    /// A floating object at the target that is gone after a second.
    /// </summary>
    GameObject FloatAt(string Name, Transform Target)
    {
        GameObject Float = new GameObject(Name);
        Float.transform.position = Target.position;
        Destroy(Float, 1);
        return Float;
    }

    public void BeefAdd(int Beef)
    {
        PlayerPrefs.SetInt("Beef", PlayerPrefs.GetInt("Beef") + Beef);
        BeefTxt.text = PlayerPrefs.GetInt("Beef").ToString();
    }

    // Both callers pass false; the flag changes nothing.
    public void GUIGameplayOff(bool Animated)
    {
        GameplayPanel.SetActive(false);
    }

    public void GUIGameplayOn(bool Animated)
    {
        GameplayPanel.SetActive(true);
    }

    /// <summary>
    /// After a step back or a death the cheetah comes back at the respawn point, whole.
    /// </summary>
    public IEnumerator ReSpawnAuto()
    {
        yield return new WaitForSeconds(3);
        CheetahController Player = FindObjectOfType<CheetahController>();
        Player.transform.position = RespawnPoint.position;
        Player.transform.rotation = RespawnPoint.rotation;
        Player.Health = Player.MaxHealth;
        Player.Stamina = Player.MaxStamina;
        Player.isDead = false;
        Player.CheetahHealthUpdate();
        Player.anim.Play("Idle");
    }

    // Stand-in for the analytics service, which is not here: the event is only written to the log.
    public void GoogleAnalytic(string Event)
    {
        Debug.Log("Analytics: " + Event);
    }
}
