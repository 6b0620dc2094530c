// Shared helper of the SDK stand-ins (no SDK of its own): writes one line to a stand-in's Sent
// list and to the engine log, so tests can read what the game sent.
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

internal static class StandInLog
{
    internal static void Record(List<string> sent, string line)
    {
        sent.Add(line);
        Debug.Log(line);
    }

    /// <summary>Plain text of a value: dictionaries as {k=v, ...}, lists as [a, b], null as "null".</summary>
    internal static string Format(object value)
    {
        if (value == null)
            return "null";
        if (value is string)
            return (string)value;
        var dictionary = value as IDictionary;
        if (dictionary != null)
        {
            var text = new StringBuilder("{");
            bool first = true;
            foreach (DictionaryEntry entry in dictionary)
            {
                if (!first)
                    text.Append(", ");
                text.Append(Format(entry.Key)).Append('=').Append(Format(entry.Value));
                first = false;
            }
            return text.Append('}').ToString();
        }
        var list = value as IEnumerable;
        if (list != null)
        {
            var text = new StringBuilder("[");
            bool first = true;
            foreach (object item in list)
            {
                if (!first)
                    text.Append(", ");
                text.Append(Format(item));
                first = false;
            }
            return text.Append(']').ToString();
        }
        return value.ToString();
    }
}
