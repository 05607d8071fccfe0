/*
 * Card image whose material can be swapped. SetMask by name loads a material from the Materials
 * resource folder, or sets it to null for a null or empty name; the int overload does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardIcon : MonoBehaviour {

    public Image Image;

    public void SetMask(int cardType)
    {
    }

    public void SetMask(string maskName)
    {
        Material material = null;
        if (!string.IsNullOrEmpty(maskName))
        {
            material = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadMaterial(ResourceType.Materials + "/" + maskName);
        }
        Image.material = material;
    }
}
