/*
 * Opens the gift when this object is tapped or clicked, or when Submit is pressed. Each frame it
 * checks touches first, checks the mouse only when no finger is down, and checks Submit only when
 * neither applies. A tap or click counts only if a ray from the main camera hits this exact
 * transform, not a child. CharacterGift.Open disables this component, so later presses are ignored
 * until Show enables it again.
 */
using UnityEngine;

public class GiftClick : MonoBehaviour
{

    void Update()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.touches[i];

                if (touch.phase == TouchPhase.Began)
                {
                    Vector3 point = new Vector3(touch.position.x, touch.position.y, 0);
                    Ray ray = Camera.main.ScreenPointToRay(point);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.transform == transform)
                        {
                            FindObjectOfType<CharacterGift>().Open();
                        }
                    }
                }
            }
        }
        else if (Input.GetMouseButtonDown(0))
        {
            Vector3 point = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
            Ray ray = Camera.main.ScreenPointToRay(point);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform == transform)
                {
                    FindObjectOfType<CharacterGift>().Open();
                }
            }
        }
        else if (Input.GetButtonDown("Submit"))
            FindObjectOfType<CharacterGift>().Open();
    }
}
