/*
 * Shows a power-up icon in colour when the matching PowerUp flag equals 1 and in grey otherwise,
 * re-checking each time the object is enabled. It needs an Image on the same object, and the none
 * type leaves the sprite as it was.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerUpSwapScript : MonoBehaviour
{
    public PowerUp.Type m_Type;
    public Sprite m_Colour;
    public Sprite m_Grey;

    void OnEnable()
    {
        // Any flag value other than 1, including 0, counts as not owned; for example, armor at 1
        // shows m_Colour.
        switch (m_Type)
        {
            case PowerUp.Type.armor:
                if (PowerUp.armor != 1)
                {
                    GetComponent<Image>().sprite = m_Grey;
                }
                else
                {
                    GetComponent<Image>().sprite = m_Colour;
                }
                break;
            case PowerUp.Type.bullet:
                if (PowerUp.bullet != 1)
                {
                    GetComponent<Image>().sprite = m_Grey;
                }
                else
                {
                    GetComponent<Image>().sprite = m_Colour;
                }
                break;
            case PowerUp.Type.bulletRIP:
                if (PowerUp.bulletRIP != 1)
                {
                    GetComponent<Image>().sprite = m_Grey;
                }
                else
                {
                    GetComponent<Image>().sprite = m_Colour;
                }
                break;
            case PowerUp.Type.speed:
                if (PowerUp.speed != 1)
                {
                    GetComponent<Image>().sprite = m_Grey;
                }
                else
                {
                    GetComponent<Image>().sprite = m_Colour;
                }
                break;
            case PowerUp.Type.none:
                break;
        }
    }
}
