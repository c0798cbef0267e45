using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A pooled bar drawn under a group of rummy hand cards: green under a valid group, red under an
/// invalid one. Its ends are curved, except an end at the screen edge, which is cut sharp.
/// </summary>
public class RummyGroupHolderPrefab : MonoBehaviour
{
    private static readonly List<RummyGroupHolderPrefab> pool = new List<RummyGroupHolderPrefab>();

    [SerializeField]
    private Image leftEdge;
    [SerializeField]
    private Image middleBar;
    [SerializeField]
    private Image rightEdge;

    private void Awake()
    {
        pool.Add(this);
    }

    private void OnDestroy()
    {
        pool.Remove(this);
    }

    public static void deactiveAll()
    {
        foreach (RummyGroupHolderPrefab bar in pool)
        {
            bar.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the first inactive bar of the pool from startPos.x over width, keeping its own height
    /// and y (the holder slides the bars in and out). Returns null when every bar is in use.
    /// </summary>
    public static RummyGroupHolderPrefab spawn(bool isValidSet, Vector3 startPos, float width, bool leftScreenEdge, bool rightScreenEdge)
    {
        RummyGroupHolderPrefab bar = pool.Find(b => !b.gameObject.activeSelf);
        if (bar == null)
        {
            return null;
        }
        int holderType = isValidSet ? RummySprites.GREEN_GROUP_HOLDER : RummySprites.RED_GROUP_HOLDER;
        bar.leftEdge.sprite = RummySprites.Instance.getGroupHolder(holderType, leftScreenEdge ? RummySprites.SHARP_EDGE : RummySprites.CURVED_EDGE);
        bar.middleBar.sprite = RummySprites.Instance.getGroupHolder(holderType, RummySprites.MIDDLE_BAR);
        bar.rightEdge.sprite = RummySprites.Instance.getGroupHolder(holderType, rightScreenEdge ? RummySprites.SHARP_EDGE : RummySprites.CURVED_EDGE);

        RectTransform rect = (RectTransform)bar.transform;
        rect.sizeDelta = new Vector2(width, rect.sizeDelta.y);
        bar.transform.localPosition = new Vector3(startPos.x + width / 2, bar.transform.localPosition.y);
        // The ends sit inside the bar at its two sides and the middle part fills what is between.
        float edgeWidth = bar.leftEdge.rectTransform.rect.width;
        bar.leftEdge.transform.localPosition = new Vector3((edgeWidth - width) / 2, 0);
        bar.rightEdge.transform.localPosition = new Vector3((width - edgeWidth) / 2, 0);
        bar.middleBar.rectTransform.sizeDelta = new Vector2(width - 2 * edgeWidth, bar.middleBar.rectTransform.sizeDelta.y);
        bar.gameObject.SetActive(true);
        return bar;
    }
}
