// O que o driver envia a porta da impressora. A impressora nao esta aqui: a porta pode ser
// um dispositivo ou um arquivo que faz o papel dela; cada envio e acrescentado ao seu final.
using System.IO;
using System.Text;

namespace IT_ABS.DraberixW32
{
    public static class Dual
    {
        const string ESC = "\x1B";

        private static void Envia(string Dados, string Porta)
        {
            // Characters that code page 850 lacks are replaced, not rejected.
            byte[] Bytes = Encoding.GetEncoding(850).GetBytes(Dados);
            // Each call opens and closes the port and creates a missing file, but a missing
            // directory throws.
            using (FileStream Arquivo = new FileStream(Porta, FileMode.Append, FileAccess.Write))
                Arquivo.Write(Bytes, 0, Bytes.Length);
        }

        public static void Texto(string Texto, string Porta)
        {
            Envia(Texto + "\r\n", Porta);
        }

        public static void Char(char C, string Porta)
        {
            Envia(C.ToString(), Porta);
        }

        public static void Extendido(string Texto, string Porta)
        {
            // The mode is switched off before the line ending, so it never carries into the next
            // line.
            Envia(ESC + "W1" + Texto + ESC + "W0\r\n", Porta);
        }

        public static void Negrito(string Texto, string Porta)
        {
            Envia(ESC + "E" + Texto + ESC + "F\r\n", Porta);
        }
    }
}
