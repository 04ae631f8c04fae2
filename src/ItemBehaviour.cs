/*
 * Holds a board item's id and grid position, and on a left click over its collider passes that
 * position to the MainController found at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBehaviour : MonoBehaviour
{
    private MainController MainControllerScript;
    public int ItemId;

    public int x, y;
    // Start is called before the first frame update
    void Start()
    {
        // Requires a scene object named "Controller" with a MainController component.
        MainControllerScript = GameObject.Find("Controller").GetComponent<MainController>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void FixedUpdate()
    {
    }

    private void OnMouseOver()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Debug.Log(y + ", " + x);
            MainControllerScript.SelectItem(x, y);

        }
    }

    /// <summary>
    /// The first index i is stored as x and the second, j, as y.
    /// </summary>
    public void SetItemId(int id, int i, int j)
    {
        ItemId = id;
        x = i;
        y = j;
    }
}
