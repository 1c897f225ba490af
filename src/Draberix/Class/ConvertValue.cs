/*
 * Fits text to a fixed width: longer text is cut, and shorter text is padded with the fill
 * character according to the alignment.
 */
using System.Windows.Forms;

namespace Draberix.Class
{
    public static class ConvertValue
    {
        public static string ToString(string Texto, int Tamanho)
        {
            return ToString(Texto, Tamanho, ' ', HorizontalAlignment.Left);
        }

        public static string ToString(string Texto, int Tamanho, char Caracter, HorizontalAlignment Alinhamento)
        {
            if (Texto.Length >= Tamanho)
                return Texto.Substring(0, Tamanho);

            if (Alinhamento == HorizontalAlignment.Right)
                return Texto.PadLeft(Tamanho, Caracter);
            // Center puts half the gap on the left, then PadRight fills the rest, so "ab" at width
            // 5 gives " ab  ".
            if (Alinhamento == HorizontalAlignment.Center)
                Texto = new string(Caracter, (Tamanho - Texto.Length) / 2) + Texto;

            return Texto.PadRight(Tamanho, Caracter);
        }
    }
}
