/*
 * Raises an item image while fading in a dimming panel, and lowers it again while fading the panel
 * out. FadeIn and FeadOut set a direction flag and start the image fade on the ItemFead component.
 * Update then moves the item each frame while a flag is set. A flag clears only when both the
 * position limit and the panel alpha limit are reached.
 */
using UnityEngine;
using UnityEngine.UI;
using MyUtility;

public class ItemController : MonoBehaviour
{
    RectTransform trans;
    Image image;
    ItemFead fade;
    bool isFade;

    public Image panel;

    bool isUp;
    bool isDown;

    // Use this for initialization
    void Awake()
    {
        // Fetched in Awake so SetImg and imgEnabled work even if called before Start runs.
        image = GetComponent<Image>();
    }
    void Start()
    {
        isUp = isDown = false;

        isFade = false;

        fade = GetComponent<ItemFead>();

        trans = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        if (isUp)
        {
            Up();
        }

        if (isDown)
        {
            Down();
        }
    }

    public void FadeIn()
    {
        isUp = true;
        isFade = true;
        fade.image = image;
        // The callback clears IsFade when the 0.5 second image fade ends, independent of the
        // movement.
        fade.FadeOut(0.5f, Color.white, delegate { isFade = false; });
    }

    /// <summary>
    /// パネルをフェードインさせる
    /// </summary>
    bool PanelFeadIn()
    {
        Color panelColor = panel.color;
        // At 1.5 per second, alpha climbs from 0 to the 0.59 cap in about 0.39 seconds.
        panelColor.a += Time.deltaTime * 1.5f;
        if (panelColor.a > 0.59f)
        {
            panelColor.a = 0.59f;
            panel.color = panelColor;
            return true;
        }
        panel.color = panelColor;

        return false;
    }

    bool PanelFeadOut()
    {
        Color panelColor = panel.color;
        panelColor.a -= Time.deltaTime * 1.5f;

        if (panelColor.a <= 0)
        {
            panelColor.a = 0;
            panel.color = panelColor;
            return true;
        }
        panel.color = panelColor;

        return false;
    }

    void Up()
    {
        bool isPanelIn = PanelFeadIn();

        // At y 300 or above the item stops, but isUp stays set until the panel also reaches its
        // cap.
        if (trans.position.y >= 300)
        {
            if (isPanelIn)
            {
                isUp = false;
            }
            return;
        }
        
        Vector3 pos = trans.position;
        // At 500 units per second, rising from 0 to 300 takes about 0.6 seconds; the last frame
        // can overshoot.
        pos.y += 500 * Time.deltaTime;
        trans.position = pos;
    }
    void Down()
    {
        bool isPanelOut = PanelFeadOut();

        if (trans.position.y <= 0)
        {
            if (isPanelOut)
            {
                isDown = false;
            }
            return;
        }

        Vector3 pos = trans.position;
        pos.y -= 500 * Time.deltaTime;
        trans.position = pos;
    }

    public void FeadOut(Pausable pausable)
    {
        isDown = true;
        isFade = true;
        fade.image = image;
        // Once the fade ends, the callback unpauses the given Pausable and hides the image with no
        // sprite.
        fade.FadeIn(0.5f, Color.white, delegate 
        {
            isFade = false;
            pausable.pausing = false;
            SetImg(null, false);
        });
    }

    public void SetImg(Sprite sprite, bool ena)
    {
        image.sprite = sprite;
        image.enabled = ena;
    }

    public bool IsFade
    {
        get { return isFade; }
    }
    public bool imgEnabled
    {
        get { return image.enabled; }
        set { image.enabled = value; }
    }
    public bool IsMove
    {
        get { return isUp || isDown; }
    }
}
