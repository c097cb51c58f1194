/*
 * Shows recent messages in a scrolling on-screen box using Unity's immediate-mode GUI.
 * DisplayMessage appends to a list and rebuilds one newline-joined string that OnGUI draws each
 * frame; when GameConfig.scrollMessages is off, each message schedules one removal of the oldest
 * entry after deleteTime seconds.
 */
using UnityEngine;
using System.Collections;

public class MessageDisplayer : MonoBehaviour
{
    public bool messageSuppressor = false;
    private ArrayList messages = new ArrayList();
    private string messagesText;
    private Vector2 scrollPosition;
    public GUIStyle mystyle;
    public GUISkin skinrest, skinrest2;

    private float maxwidth, maxheight;

    public float deleteTime = 3f;

    void Start()
    {
        messagesText = string.Empty;
        scrollPosition = Vector2.zero;
    }

    // adds a new message to the message list
    public void DisplayMessage(string message)
    {
        if (messageSuppressor == false)
        {
            messages.Add(message);
            UpdateDisplay();

            if (GameConfig.scrollMessages == false)
            {
                // Invoke names the method by string, so renaming DeleteOldestMessage breaks the
                // timer. Each timer removes whichever message is oldest, which matches first-in
                // first-out order.
                Invoke("DeleteOldestMessage", deleteTime);
            }
        }
    }

    private void DeleteOldestMessage()
    {
        if (messages.Count > 0)
        {
            // If scroll mode was switched on before the timer fired, the message stays.
            if (GameConfig.scrollMessages == false)
            {
                messages.RemoveAt(0);
                UpdateDisplay();
            }
        }
    }

    private void UpdateDisplay()
    {
        messagesText = string.Empty;
        int c = 0;
        foreach (string s in messages)
        {
            if (c == 0)
            {
                messagesText += s;

            }
            else
            {
                messagesText += "\n" + s;
            }
            // Pushes the scroll offset far past the content so the view opens at the newest lines.
            scrollPosition.y += 200000000;
            c++;
        }
    }

    void OnGUI()
    {
        // On narrow screens the GUI is scaled uniformly by width/widthLimit and laid out on a
        // virtual canvas widthLimit wide; for example, widthLimit 1000 on a 500x400 screen gives
        // scale 0.5 and maxheight 800.
        if (Screen.width < GUISettingss.widthLimit)
        {
            GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(0, new Vector3(0f, 1f, 0f)), new Vector3(1f * Screen.width / GUISettingss.widthLimit, 1f * Screen.width / GUISettingss.widthLimit, 1));
            maxwidth = GUISettingss.widthLimit;
            maxheight = (GUISettingss.widthLimit * Screen.height / Screen.width);
        }
        else
        {
            maxwidth = Screen.width;
            maxheight = Screen.height;
        }

        if (GameConfig.showMessages)
        {
            mystyle.wordWrap = true;
            Vector2 textSize = mystyle.CalcSize(new GUIContent(messagesText));

            GUI.skin = skinrest;
            if (textSize.y > 400)
            {
                GUI.skin = skinrest2;
            }
            // box for messages
            GUI.Box(new Rect(10, maxheight * 0.5f - 120, 260, 180), "Messages");
            GUILayout.BeginArea(new Rect(30, maxheight * 0.5f - 70, 230, 110));

            GUI.skin.textArea.wordWrap = true;

            scrollPosition = GUILayout.BeginScrollView(scrollPosition,
                GUILayout.Width(220), GUILayout.Height(110));
            GUILayout.Label(messagesText, mystyle);

            GUILayout.EndScrollView();
            GUILayout.EndArea();
        }
    }
}
