using System;

namespace InovarMais.Core
{
    public static class TextSimilarity
    {
        /// <summary>A semelhanca dos dois textos pela distancia de Levenshtein, dividida pelo comprimento do maior: 1 iguais, 0 nada em comum.</summary>
        public static double LevenshteinDistance(string a, string b)
        {
            if (a.Length == 0 && b.Length == 0)
                return 1;
            var d = new int[a.Length + 1, b.Length + 1];
            for (int i = 0; i <= a.Length; i++) d[i, 0] = i;
            for (int j = 0; j <= b.Length; j++) d[0, j] = j;
            for (int i = 1; i <= a.Length; i++)
                for (int j = 1; j <= b.Length; j++)
                    d[i, j] = Math.Min(Math.Min(d[i - 1, j] + 1, d[i, j - 1] + 1), d[i - 1, j - 1] + (a[i - 1] == b[j - 1] ? 0 : 1));
            return 1 - (double)d[a.Length, b.Length] / Math.Max(a.Length, b.Length);
        }
    }
}
