/*
 * Fills an upgrade detail screen: SetValues copies the definition's comment, name and icon into
 * the assigned text fields and image.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeInfoScreen : MenuScreen
{
    [SerializeField]
    private Text commentText;
    [SerializeField]
    private Text upgradeName;
    [SerializeField]
    private Image spriteHolder;

    public void SetValues(UpgradeDefinition upgradeDefinition)
    {
        commentText.text = upgradeDefinition.Comment;
        upgradeName.text = upgradeDefinition.Name;
        spriteHolder.sprite = upgradeDefinition.Icon;
    }
}
