// Stand-in for NBidi (NBidi.NBidi.LogicalToVisual, a .NET port of the Unicode bidirectional algorithm): a compact
// form of it for one embedding level, enough for Persian text mixed with digits and Latin words. Each line is
// reordered on its own: its base direction is that of its first strong letter (left-to-right when there is none);
// runs of Hebrew/Arabic/Persian letters are reversed into visual order, Latin runs and numbers keep their internal
// order, neutrals take the direction of their surroundings (else the base direction), and brackets in right-to-left
// runs are mirrored. No Arabic shaping is done.
using System.Linq;

namespace NBidi {
	public static class NBidi {
		const char L = 'L', R = 'R', D = 'D', N = 'N';	// left-to-right letter, right-to-left letter, digit, neutral
		const string Separators = ".,:/+-\u066B\u066C";	// join two digits into one number
		const string Terminators = "%$#\u00B0\u066A\u060B";	// stick to an adjacent number
		const string Mirrored = "()[]{}<>\u00AB\u00BB";

		public static string LogicalToVisual(string logicalString) {
			return string.Join("\n", logicalString.Split('\n').Select(Line));
		}

		static char Type(char c) {
			if ((c >= '0' && c <= '9') || (c >= '\u0660' && c <= '\u0669') || (c >= '\u06F0' && c <= '\u06F9')) return D;
			if ((c >= '\u0590' && c <= '\u08FF') || (c >= '\uFB1D' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFC') || c == '\u200F') return R;
			return char.IsLetter(c) || c == '\u200E' ? L : N;
		}

		static string Line(string s) {
			int n = s.Length;
			char[] t = s.Select(Type).ToArray();
			char baseType = t.FirstOrDefault(x => x == L || x == R) == R ? R : L;

			// Weak types: a separator between two digits and terminators next to digits become part of the number;
			// a number after a left-to-right letter (or at the start of a left-to-right line) counts as left-to-right.
			for (int i = 1; i < n - 1; i++)
				if (t[i] == N && Separators.IndexOf(s[i]) >= 0 && t[i - 1] == D && t[i + 1] == D) t[i] = D;
			for (int i = 1; i < n; i++) if (t[i] == N && Terminators.IndexOf(s[i]) >= 0 && t[i - 1] == D) t[i] = D;
			for (int i = n - 2; i >= 0; i--) if (t[i] == N && Terminators.IndexOf(s[i]) >= 0 && t[i + 1] == D) t[i] = D;
			char strong = baseType;
			for (int i = 0; i < n; i++) {
				if (t[i] == L || t[i] == R) strong = t[i];
				else if (t[i] == D && strong == L) t[i] = L;
			}

			// Neutrals: a run between two characters of the same direction takes it (numbers count as right-to-left),
			// otherwise the base direction.
			for (int i = 0; i < n; ) {
				if (t[i] != N) { i++; continue; }
				int j = i;
				while (j < n && t[j] == N) j++;
				char before = i > 0 ? (t[i - 1] == D ? R : t[i - 1]) : baseType;
				char after = j < n ? (t[j] == D ? R : t[j]) : baseType;
				for (int k = i; k < j; k++) t[k] = before == after ? before : baseType;
				i = j;
			}

			// Levels: right-to-left letters 1, numbers 2, left-to-right letters 0 on a left-to-right line and 2 on a
			// right-to-left one. Reverse every run at level 2 or more, then every run at level 1 or more.
			int[] level = t.Select(x => x == R ? 1 : x == D ? 2 : baseType == R ? 2 : 0).ToArray();
			char[] c = s.ToCharArray();
			for (int i = 0; i < n; i++) {
				int m = Mirrored.IndexOf(c[i]);
				if (m >= 0 && level[i] == 1) c[i] = Mirrored[m ^ 1];
			}
			for (int lv = 2; lv >= 1; lv--)
				for (int i = 0; i < n; ) {
					if (level[i] < lv) { i++; continue; }
					int j = i;
					while (j < n && level[j] >= lv) j++;
					System.Array.Reverse(c, i, j - i);
					System.Array.Reverse(level, i, j - i);
					i = j;
				}
			return new string(c);
		}
	}
}
