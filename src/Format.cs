/*
 * Builds Unity rich-text strings for log messages, with bold, color or caller-supplied wrappers.
 * Each variant has an overload that then fills {0}-style placeholders from args.
 */
using UnityEngine;

public static class Format {
    //<b> $message </b>
    public static string Log (string message, bool bold) {
        return bold ? string.Format("<b>{0}</b>", message) : message;
    }
    public static string Log (string message, bool bold, params object[] args) {
        message = Log(message, bold);
        // The args are substituted after wrapping, so any literal braces in the message must be
        // doubled.
        return string.Format(message, args);
    }

    public static string Log (string message, string options, string close) {
        // The message sits between the opening and the closing tag.
        return string.Format("{0}{1}{2}", options, message, close);
    }

    public static string Log (string message, string options, string close, params object[] args) {
        message = Log(message, options, close);
        return string.Format(message, args);
    }

    //<color=red> $message </color>
    public static string Log (string message, Color color) {
        // For example, Color.red becomes "<color=#FF0000>message</color>".
        return string.Format("<color={0}>{1}</color>", ColorToHex(color), message);
    }

    public static string Log (string message, Color color, params object[] args) {
        message = Log(message, color);

        return string.Format(message, args);
    }

    //<b><color=red> $message<b>
    public static string Log (string message, bool bold, Color color) {
        message = Log(message, bold);
        // The bold tags sit inside the color tags.
        return string.Format("<color={0}>{1}</color>", ColorToHex(color), message);
    }

    public static string Log (string message, bool bold, Color color, params object[] args) {
        message = Log(message, bold, color);
        return string.Format(message, args);
    }

    /// <summary>
    /// The Color argument converts to Color32 bytes from 0 to 255, and alpha is dropped. X2 gives
    /// two uppercase hex digits per channel.
    /// </summary>
    static string ColorToHex(Color32 color) {
        string hexPart = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
        return string.Format("#{0}", hexPart);
    }
}
