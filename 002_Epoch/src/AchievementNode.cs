/*
 * Fills one achievement entry from the Achievement held by the nearest CreatedListNode parent each
 * time the node is enabled. A null entry hides the node and asks the parent list to reposition so
 * no gap is left. Otherwise completion decides the alpha, which of the locked or completed icons
 * shows, and which description text is used.
 */
using UnityEngine;

//Achieve node prefabına eklenir.
public class AchievementNode : MonoBehaviour
{
    [SerializeField]
    UISprite icon;
    [SerializeField]
    UILabel title;
    [SerializeField]
    UILabel description;
    [SerializeField]
    GameObject lockedIcon;
    [SerializeField]
    GameObject completedIcon;

    UIWidget m_self;
    UIWidget self
    {
        get
        {
            if (m_self == null)
                m_self = GetComponent<UIWidget>();
            return m_self;
        }
    }

    float deactiveAlpha = 0.5f;

    void OnEnable()
    {
        CreatedListNode createdNode = GetComponentInParent<CreatedListNode>();
        // The cast throws if the stored object is not an Achievement, but a null object passes
        // through to the check below.
        Achievement ach = (Achievement)createdNode.GetObject();

        if (ach == null)
        {
            gameObject.SetActive(false);
            createdNode.GetParent().Reposition();
            return;
        }

        title.text = ach.title;

        //alfa value
        self.alpha = (ach.completed == true) ? 1f : deactiveAlpha;


        if (lockedIcon != null)
            lockedIcon.SetActive(!ach.completed);

        if (completedIcon != null)
            completedIcon.SetActive(ach.completed);

        //set description
        if (ach.completed == true)
        {
            description.text = ach.description;
        }
        else
        {
            description.text = ach.unachievedDescription;
        }


        icon.atlas = ach.atlas;
        icon.spriteName = ach.spritename;

    }

}
