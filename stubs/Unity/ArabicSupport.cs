// Stand-in for the ArabicSupport plug-in (ArabicFixer.Fix): a small working replacement. It drops the harakat unless
// asked to keep them, turns Arabic (and Persian) letters into their contextual presentation forms (isolated, final,
// initial, medial) with the lam-alef ligatures, writes Hindu digits when asked, and puts each line in right-to-left
// display order, keeping runs of Latin letters and digits left to right.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        // letter -> its isolated presentation form and how many forms follow it (isolated, final[, initial, medial]).
        static readonly Dictionary<char, (char form, int count)> letters = new Dictionary<char, (char, int)>();
        // alef variant -> isolated lam-alef ligature (the final form is the next code point).
        static readonly Dictionary<char, char> lamAlef = new Dictionary<char, char>
        {
            { '\u0622', '\uFEF5' }, { '\u0623', '\uFEF7' }, { '\u0625', '\uFEF9' }, { '\u0627', '\uFEFB' }
        };
        const char Lam = '\u0644', Tatweel = '\u0640';

        static ArabicFixer()
        {
            // Arabic letters U+0621..U+064A in order: forms per letter (0 = not a letter); Presentation Forms-B from U+FE80.
            int[] counts = { 1, 2, 2, 2, 2, 4, 2, 4, 2, 4, 4, 4, 4, 4, 2, 2, 2, 2, 4, 4, 4, 4, 4, 4, 4, 4,
                             0, 0, 0, 0, 0, 0, 4, 4, 4, 4, 4, 4, 4, 2, 2, 4 };
            char form = '\uFE80';
            for (int i = 0; i < counts.Length; i++)
            {
                if (counts[i] == 0) continue;
                letters[(char)(0x0621 + i)] = (form, counts[i]);
                form = (char)(form + counts[i]);
            }
            // Persian letters, Presentation Forms-A.
            letters['\u067E'] = ('\uFB56', 4); letters['\u0686'] = ('\uFB7A', 4); letters['\u0698'] = ('\uFB8A', 2);
            letters['\u06A9'] = ('\uFB8E', 4); letters['\u06AF'] = ('\uFB92', 4); letters['\u06CC'] = ('\uFBFC', 4);
        }

        public static string Fix(string str)
        {
            return Fix(str, false, true);
        }

        public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
        {
            string[] lines = str.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                bool cr = line.EndsWith("\r");
                if (cr) line = line.Substring(0, line.Length - 1);
                lines[i] = Order(Shape(line, showTashkeel, useHinduNumbers)) + (cr ? "\r" : "");
            }
            return string.Join("\n", lines);
        }

        static bool JoinsNext(char c) { return c == Tatweel || (letters.TryGetValue(c, out var l) && l.count == 4); }
        static bool JoinsPrev(char c) { return c == Tatweel || (letters.TryGetValue(c, out var l) && l.count >= 2); }
        static bool IsHaraka(char c) { return (c >= '\u064B' && c <= '\u065F') || c == '\u0670'; }

        static string Shape(string line, bool showTashkeel, bool useHinduNumbers)
        {
            var text = new StringBuilder();
            foreach (char c in line)
                if (showTashkeel || !IsHaraka(c)) text.Append(useHinduNumbers && c >= '0' && c <= '9' ? (char)(c - '0' + 0x0660) : c);

            var result = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                // the neighbours that a letter joins to, looking past harakat
                int p = i - 1, n = i + 1;
                while (p >= 0 && IsHaraka(text[p])) p--;
                while (n < text.Length && IsHaraka(text[n])) n++;
                bool prev = p >= 0 && JoinsNext(text[p]);

                if (c == Lam && n < text.Length && lamAlef.TryGetValue(text[n], out char ligature))
                {
                    result.Append(prev ? (char)(ligature + 1) : ligature);
                    for (i++; i < n; i++) result.Append(text[i]);   // harakat between lam and alef
                    continue;
                }
                if (!letters.TryGetValue(c, out var l))
                {
                    result.Append(c);
                    continue;
                }
                bool next = l.count == 4 && n < text.Length && JoinsPrev(text[n]);
                if (l.count == 1) prev = false;
                int f = prev ? (next ? 3 : 1) : (next ? 2 : 0);   // isolated, final, initial, medial
                result.Append((char)(l.form + f));
            }
            return result.ToString();
        }

        static bool IsRtl(char c) { return (c >= '\u0590' && c <= '\u08FF' && !(c >= '\u0660' && c <= '\u0669')) || (c >= '\uFB1D' && c <= '\uFEFC'); }
        static bool IsLtr(char c) { return !IsRtl(c) && char.IsLetterOrDigit(c); }

        // Right-to-left display order: the line reversed, runs of Latin letters and digits (with the spaces and marks
        // inside them) kept left to right, brackets mirrored.
        static string Order(string line)
        {
            bool any = false;
            foreach (char c in line) if (IsRtl(c)) any = true;
            if (!any) return line;

            var runs = new List<string>();
            for (int i = 0; i < line.Length;)
            {
                if (!IsLtr(line[i]))
                {
                    char c = line[i++];
                    runs.Add(c == '(' ? ")" : c == ')' ? "(" : c == '[' ? "]" : c == ']' ? "[" : c == '<' ? ">" : c == '>' ? "<" : c.ToString());
                    continue;
                }
                int end = i, j = i;
                while (j < line.Length && !IsRtl(line[j]))
                {
                    if (IsLtr(line[j])) end = j;
                    j++;
                }
                runs.Add(line.Substring(i, end - i + 1));
                i = end + 1;
            }
            runs.Reverse();
            return string.Concat(runs);
        }
    }
}
