/*
 * Each GUI pass leaves 50 pixels of space, then draws every task flagged isShow as a box with its
 * name above its text.
 */
using UnityEngine;

public class tool_TodoList : MonoBehaviour
{
    public task[] tasks;
    void OnGUI()
    {
        GUILayout.Space(50);
        foreach (var item in tasks)
        {
            if(item.isShow)
            {
                GUILayout.Box(item.setName + "\n"+item.text);
            }
            
        }
    }
}
[System.Serializable]
public struct task
{
    public string setName;
    [Multiline]
    public string text;
    public bool isShow;

}
