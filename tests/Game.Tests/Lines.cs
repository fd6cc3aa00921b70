using System.Collections.Generic;

// Joins typed lines and groups of lines into one script for the host.
public static class Lines
{
    /// <summary>
    /// Each part must be a string or an IEnumerable&lt;string&gt;. Any other type fails the cast,
    /// and a null part throws in AddRange. Lines keep the order in which they are given.
    /// </summary>
    public static string[] Of(params object[] parts)
    {
        List<string> all = new List<string>();
        foreach (object part in parts)
        {
            if (part is string)
                all.Add((string)part);
            else
                all.AddRange((IEnumerable<string>)part);
        }
        return all.ToArray();
    }
}
