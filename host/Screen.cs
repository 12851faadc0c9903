using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What is on screen, as text: visible texts, clickable buttons, sliders, the player and the
/// active objects by tag.
/// </summary>
public static class Screen
{
    public static string Show()
    {
        CultureInfo inv = CultureInfo.InvariantCulture;
        var sb = new StringBuilder();
        sb.Append("== ").Append(Application.loadedLevelName)
            .Append(" t=").Append(Time.time.ToString("F2", inv))
            .Append(" timeScale=").Append(Time.timeScale.ToString(inv)).Append('\n');
        var tags = new SortedDictionary<string, int>(System.StringComparer.Ordinal);
        foreach (GameObject go in Engine.Objects)
        {
            if (!go.activeInHierarchy)
                continue;
            if (go.tag != "Untagged" && go.tag != "MainCamera")
                tags[go.tag] = tags.TryGetValue(go.tag, out int n) ? n + 1 : 1;
            Text text = go.GetComponent<Text>();
            if (Visible(text))
                sb.Append(go.name).Append(": ").Append(text.text).Append('\n');
            GUIText guiText = go.GetComponent<GUIText>();
            if (Visible(guiText))
                sb.Append(go.name).Append(": ").Append(guiText.text).Append('\n');
            Button button = go.GetComponent<Button>();
            if (Visible(button))
                sb.Append('[').Append(go.name).Append("]\n");
            Slider slider = go.GetComponent<Slider>();
            if (Visible(slider))
                sb.Append(go.name).Append(" = ").Append(slider.value.ToString("F2", inv)).Append('\n');
        }
        GameObject player = GameObject.FindWithTag("Player");
        sb.Append("player: ").Append(player != null ? player.transform.position.ToString() : "none").Append('\n');
        sb.Append("objects:").Append(string.Concat(tags.Select(t => " " + t.Key + "=" + t.Value)));
        return sb.ToString();
    }

    // Shown (or, for a button, clickable): its object active, the component enabled and every
    // canvas on the object or above it enabled.
    public static bool Visible(Behaviour ui)
    {
        if (ui == null || !ui.enabled || !ui.gameObject.activeInHierarchy)
            return false;
        for (Transform t = ui.transform; t != null; t = t.parent)
        {
            Canvas canvas = t.GetComponent<Canvas>();
            if (canvas != null && !canvas.enabled)
                return false;
        }
        return true;
    }
}
