/*
 * Builds one row of the liveness list. It clones a prefab under a parent, names it by index,
 * scales it and links it to the list's drag camera, then fills four labels from an ActiveDto. Rows
 * with state 1 get every label wrapped in an NGUI color tag, and rows with any other state than 0
 * or 1 keep the prefab's text. Destroy removes the clone, so the owner calls it before dropping
 * the row.
 */
using UnityEngine;
using GameLogical;

public class LivenessItem : MonoBehaviour
{
    public string Type;
    public string Times;
    public string zhi;
    public string time;
    public int state;
    GameObject my;


    public LivenessItem(GameObject parent, GameObject prefab, ActiveDto data, int index)
    {
        my = NGUITools.AddChild(parent, prefab);
        // Zero-padding keeps name order equal to numeric order: index 7 gives "LivenessItem007"
        // and 42 gives "LivenessItem042"; an index of 100 or more leaves the clone's name
        // unchanged.
        if (index < 10)
        {
            my.name = "LivenessItem00" + index.ToString();
        }
        else if (index < 100)
        {
            my.name = "LivenessItem0" + index.ToString();
        }
        my.transform.localScale = new Vector3(0.024f, 0.024f, 0.024f);
        // Expects the parent's parent to hold a child "Camer" with a UIDraggableCamera; if it is
        // missing, this line throws.
        my.transform.GetComponent<UIDragCamera>().draggableCamera = parent.transform.parent.FindChild("Camer").GetComponent<UIDraggableCamera>();
        if (data.state == 0)
        {
            my.transform.FindChild("Type").GetComponent<UILabel>().text = data.activeName;
            my.transform.FindChild("Times").GetComponent<UILabel>().text = data.completeCount.ToString() + "/" + data.canCount.ToString();
            my.transform.FindChild("zhi").GetComponent<UILabel>().text = data.active.ToString();
            // A dateType of "0" shows localized string 1034 instead of the raw value.
            my.transform.FindChild("Time").GetComponent<UILabel>().text = data.dateType.Equals("0")?gameGlobal.GetStr(1034):data.dateType;
        }
        else if (data.state == 1)
        {
             
            my.transform.FindChild("Type").GetComponent<UILabel>().text = "[336633]" + data.activeName;
            my.transform.FindChild("Times").GetComponent<UILabel>().text = "[336633]" + data.completeCount.ToString() + "/" + data.canCount.ToString();
            my.transform.FindChild("zhi").GetComponent<UILabel>().text ="[336633]" +  data.active.ToString();
            my.transform.FindChild("Time").GetComponent<UILabel>().text = data.dateType.Equals("0") ? gameGlobal.GetStr(1034) : data.dateType;

            // The Time label is tinted in a second step because its text comes from the
            // conditional above.
            my.transform.FindChild("Time").GetComponent<UILabel>().text = "[336633]" + my.transform.FindChild("Time").GetComponent<UILabel>().text;
        }
    }

    public void Destroy()
    {
        // Calls the inherited static Object.Destroy on the clone, not this parameterless method.
        Destroy(my);
    }
}
