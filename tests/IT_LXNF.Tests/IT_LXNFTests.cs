/*
 * Runs xUnit checks on an IT_LXNF subclass whose Porta is a temporary file, so all driver output
 * lands there. Impresso reads the file back in code page 850 and then empties it, so each
 * assertion sees only what was written since the last read. The nested Driver records error
 * messages in Erro instead of showing them. The constructor sets pt-BR culture, which the expected
 * comma decimals and dot thousand separators depend on.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace Testes
{
    public class IT_LXNFTests
    {
        class Driver : IT_LXNF.IT_LXNF
        {
            public string Erro;
            protected override void ExibeErro(string Msg) { Erro = Msg; }
        }

        const string Tr = "--------------------------------------------------------------------------------\r\n";
        const string Cab = "Item CodBarra      Descricao                      Qtde   Preco Unit  Preco Total\r\n";
        // Cada passo de Avanca(): LD(Environment.NewLine), a que LD junta o seu CR LF.
        static readonly string Salto = Environment.NewLine + "\r\n";
        /// <summary>
        /// xUnit builds a new instance for each test, so each test writes to its own fresh
        /// temporary file.
        /// </summary>
        readonly Driver Impressora = new Driver { Porta = Path.GetTempFileName() };

        public IT_LXNFTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
        }

        string Impresso()
        {
            string Texto = File.ReadAllText(Impressora.Porta, Encoding.GetEncoding(850));
            File.WriteAllText(Impressora.Porta, "");
            return Texto;
        }

        static string Linhas(string Linha, int Vezes)
        {
            return string.Concat(Enumerable.Repeat(Linha, Vezes));
        }

        [Fact]
        public void AbrirCupom()
        {
            string Data = DateTime.Now.ToString("dd/MM/yyyy").PadRight(25);
            string Fim = "\x1B" + "E                  Cupom:000001\x1B" + "F\r\n \r\n" + Cab + Tr;

            Assert.True(Impressora.AbrirCupom("Cupom", 1, "Loja"));
            string Texto = Impresso();
            Assert.StartsWith("Loja\r\n" + Tr + Data, Texto);
            Assert.EndsWith(Fim, Texto);
            // The 6 counts "Loja" plus CR LF, and 52 characters lie between the rule and Fim,
            // starting with the 25-wide date.
            Assert.Equal(6 + Tr.Length + 52 + Fim.Length, Texto.Length);

            // With an empty header, neither the header line nor the rule is printed.
            Assert.True(Impressora.AbrirCupom("Cupom", 1, ""));
            Texto = Impresso();
            Assert.StartsWith(Data, Texto);
            Assert.Equal(52 + Fim.Length, Texto.Length);
        }

        [Fact]
        public void VenderItem()
        {
            Assert.True(Impressora.VenderItem(7, "7891234567890", "Descricao maior que vinte e cinco", "UN",
                                              2, 1234.5m, 2469, "Obs"));
            Assert.True(Impressora.VenderItem(8, "1", "Pao", "KG", 0.25m, 10, 2.5m, ""));
            // The item number is zero-padded to three digits and the description is cut to 25
            // characters. The quantity has three decimals before the unit, and the observation
            // gets its own line only when non-empty.
            Assert.Equal("007  7891234567890 Descricao maior que vinte   2,000UN     1.234,50     2.469,00\r\nObs\r\n" +
                         "008  1             Pao                         0,250KG        10,00         2,50\r\n", Impresso());
        }

        [Fact]
        public void Totaliza()
        {
            Assert.True(Impressora.Totaliza(1234.56m));
            // The wide line is 40 columns: 3 spaces, "Total :", the amount right-aligned in 26,
            // and 4 spaces.
            Assert.Equal(Tr + "\x1BW1   Total :" + "R$ 1.234,56".PadLeft(26) + "    \x1BW0\r\n", Impresso());
        }

        [Fact]
        public void CancelarCupom()
        {
            Assert.True(Impressora.CancelarCupom("Cupom", 1, "Loja"));
            string Texto = Impresso();
            Assert.StartsWith("Loja\r\n" + Tr, Texto);
            // The banner is centered in 40 columns, with (40 − 15) / 2 = 12 spaces before and 13
            // after. The 24 feed steps mean six lines were already counted on the form.
            string Fim = "\x1BW1            CUPOM CANCELADO             \x1BW0\r\n" + Tr +
                         Linhas(Salto, 24) + Linhas(" \r\n", 3) + Linhas(Salto, 3);
            Assert.EndsWith("F\r\n" + Fim, Texto);
        }

        [Fact]
        public void AbrirGaveta()
        {
            Assert.False(Impressora.AbrirGaveta());
            Assert.Equal("Erro : Este modelo de impressora não pode abrir a gaveta !!!\r\n", Impresso());
        }

        [Fact]
        public void Avanca()
        {
            Assert.True(Impressora.Avanca(2));
            Assert.Equal(" \r\n \r\n", Impresso());

            // 30 linhas por formulario, mais tres linhas em branco ao fim de cada um.
            Assert.True(Impressora.Avanca());
            // The line count carries over between calls, so after Avanca(2) the next Avanca()
            // issues only 30 − 2 = 28 steps.
            Assert.Equal(Linhas(Salto, 28) + Linhas(" \r\n", 3) + Linhas(Salto, 3),
                         Impresso());
        }

        [Fact]
        public void TracoTitulo()
        {
            Assert.True(Impressora.Traco());
            Assert.True(Impressora.Titulo("Titulo"));
            // The title is centered the same way, with (40 − 6) / 2 = 17 spaces on each side.
            Assert.Equal(Tr + "\x1BW1                 Titulo                 \x1BW0\r\n", Impresso());
        }

        [Fact]
        public void CabecalhoRodapeNF()
        {
            Impressora.CabecalhoNF("Loja\n" + new string('x', 85));
            Impressora.RodapeNF("");
            // The 85 x's wrap at 80 columns into lines of 80 and 5, and the empty footer still
            // emits the rule.
            Assert.Equal("Loja\r\n" + new string('x', 80) + "\r\nxxxxx\r\n" + Tr, Impresso());
        }

        [Fact]
        public void ImprimirValorChar()
        {
            Assert.True(Impressora.ImprimirValor("Troco", 1234.56m));
            Assert.True(Impressora.ImprimirChar('X'));
            Assert.Equal("Troco                   R$              1.234,56\r\nX", Impresso());
        }

        [Fact]
        public void PortaSemEscrita()
        {
            // The directory does not exist, so writing fails; both calls return false, and the
            // overridden ExibeErro keeps the latest message.
            Impressora.Porta = Path.Combine(Path.GetTempPath(), "nao-existe", "lx.prn");
            Assert.False(Impressora.AbrirCupom("Cupom", 1, ""));
            Assert.Equal("Erro ao Abrir o Cupom", Impressora.Erro);
            Assert.False(Impressora.ImprimirValor("Troco", 1));
            Assert.Equal("Erro ao Imprimir o Valor", Impressora.Erro);
        }
    }
}
