/*
 * Prints receipts on a text printer through the Dual calls on Porta: header, column heading, item
 * lines, totals and cancellation notices. Each public method wraps its output in try/catch, so a
 * failure shows a message and returns false. Every line goes through one of the LD overloads,
 * which sends it and then calls AnalizaAvanco to pause and count it. The shared counter
 * NrLinhasImpressa adds a three-blank-line break after every 30 lines and sets how far Avanca()
 * feeds the paper at the end.
 */
using System;
using System.Windows.Forms;
using Draberix.Class;
using IT_ABS.DraberixW32;
using System.Threading;

namespace IT_LXNF
{
    public class IT_LXNF:IT_ABS.DLL_NF
    {
        /// <summary>
        /// Lines sent since the last break or full feed; AnalizaAvanco resets it to 0 when it
        /// reaches 30, and so does Avanca().
        /// </summary>
        int NrLinhasImpressa = 0;


        public IT_LXNF()
        {
        }

        /// <summary>
        /// Sleeps 300 ms, then pumps the Windows message loop so the UI keeps responding between
        /// writes; each printed line costs at least this delay.
        /// </summary>
        public void Processa()
        {
            Thread.Sleep(300);
            Application.DoEvents();
        }

        /// <summary>
        /// Runs after every LD write. On the 30th counted line it sends three single-space lines,
        /// each followed by a pause. These go straight through Dual.Texto, not LD, so they are not
        /// counted, and the counter then restarts from 0.
        /// </summary>
        private void AnalizaAvanco()
        {
            Processa();

            NrLinhasImpressa++;
            if (NrLinhasImpressa == 30)
            {
                Dual.Texto(" ", Porta);
                Processa();
                Dual.Texto(" ", Porta);
                Processa();
                Dual.Texto(" ", Porta);
                Processa();

                NrLinhasImpressa = 0;
            }
        }
        protected override void LD(string Texto)
        {
            Dual.Texto(Texto, Porta);
            AnalizaAvanco();
        }
        protected override void LD(char C)
        {
            Dual.Char(C, Porta);
            AnalizaAvanco();
        }
        /// <summary>
        /// Picks the Dual call by style; a Tipo that matches none of the three checks prints
        /// nothing but still counts as a line.
        /// </summary>
        protected override void LD(string Texto, IT_ABS.DLL_NF._TipoCmdDual Tipo)
        {
            if (Tipo == IT_ABS.DLL_NF._TipoCmdDual.Largo)
            {
                Dual.Extendido(Texto, Porta);
            }
            else
                if (Tipo == IT_ABS.DLL_NF._TipoCmdDual.Negrito)
                {
                    Dual.Negrito(Texto, Porta);
                }
                else
                    if (Tipo == IT_ABS.DLL_NF._TipoCmdDual.Normal)
                    {
                        Dual.Texto(Texto, Porta);
                    }

            AnalizaAvanco();
        }

        public override bool Avanca(int Linhas)
        {
            try
            {
                // Each fed line goes through LD, so it counts toward the 30-line break.
                for (int I = 0; I < Linhas; I++)
                    LD(" ");
            }
            catch
            {
                ExibeErro("Erro ao Avancar o Papel");
                return false;
            }

            return true;
        }
        public override bool Avanca()
        {
            try
            {
                // Feeds the rest of the 30-line block plus 3; after 12 lines that is 30 - 12 + 3 =
                // 21 newlines. The 30-line break can fire inside this loop, here after the 18th
                // newline.
                int Linhas = 30 - NrLinhasImpressa + 3;
                for (int I = 0; I < Linhas; I++)
                    LD(System.Environment.NewLine);

                // Resets after the loop in any case, so the next receipt starts a fresh count.
                NrLinhasImpressa = 0;
            }
            catch
            {
                ExibeErro("Erro ao Avancar o Papel");
                return false;
            }

            return true;
        }

        public override bool Traco()
        {
            try
            {
                // 80 dashes, the same width ImprimirLinhasCol is given for header and footer.
                LD("--------------------------------------------------------------------------------");
            }
            catch
            {
                ExibeErro("Erro ao desenhar um Traço");
                return false;
            }

            return true;
        }
        public override bool Titulo(string Texto)
        {
            try
            {
                // Centred in 40 columns, half the 80 used for normal lines, and sent with the
                // Largo style.
                LD(ConvertValue.ToString(Texto, 40, ' ', HorizontalAlignment.Center), IT_ABS.DLL_NF._TipoCmdDual.Largo);
            }
            catch
            {
                ExibeErro("Erro ao Criar um Cabeçalho");
                return false;
            }

            return true;
        }

        protected override void InsereValor(string Caption, decimal Valor)
        {
            // Caption in 24 columns, "R$", then the value right-aligned in 22 columns, with group
            // and decimal separators from the current culture.
            LD(ConvertValue.ToString(Caption, 24) + "R$" + ConvertValue.ToString(Valor.ToString("#,##0.00"), 22, ' ', HorizontalAlignment.Right));
        }

        protected override void CabecalhoCupom(string NomeDoc, int NrCupom, string MsgCabecalho)
        {
            CabecalhoNF(MsgCabecalho);

            // Today's date and the short time, each in a 25-column field on one line.
            LD(ConvertValue.ToString(DateTime.Now.Date.ToString("dd/MM/yyyy"), 25) + 
                ConvertValue.ToString(DateTime.Now.ToShortTimeString(), 25));

            // The number is padded to six digits, so "Cupom" and 42 give "Cupom:000042",
            // right-aligned in 30 columns and bold.
            LD(ConvertValue.ToString(NomeDoc + ":" + NrCupom.ToString("000000"), 30, ' ', HorizontalAlignment.Right), IT_ABS.DLL_NF._TipoCmdDual.Negrito);
        }

        public override void CabecalhoNF(string MsgCabecalho)
        {
            // An empty message prints neither the text nor the separator line.
            if (MsgCabecalho != "")
            {
                ImprimirLinhasCol(MsgCabecalho, 80);
                Traco();
            }
        }

        public override void RodapeNF(string MsgRodape)
        {
            if (MsgRodape != "")
            {
                ImprimirLinhasCol(MsgRodape, 80);
                Traco();
            }
        }

        public override bool AbrirCupom(string NomeDoc, int NrCupom, string MsgCabecalho)
        {
            try
            {
                CabecalhoCupom(NomeDoc, NrCupom, MsgCabecalho);
                LD(" ");
                // Column heading laid out to match the fields VenderItem builds.
                LD("Item CodBarra      Descricao                      Qtde   Preco Unit  Preco Total");
                Traco();
            }
            catch
            {
                ExibeErro("Erro ao Abrir o Cupom");
                return false;
            }

            return true;
        }
        /// <summary>
        /// Reprints the header, marks it cancelled and feeds the paper out through Avanca().
        /// </summary>
        public override bool CancelarCupom(string NomeDoc, int NrCupom, string MsgCabecalho)
        {
            try
            {
                CabecalhoCupom(NomeDoc, NrCupom, MsgCabecalho);
                Titulo("CUPOM CANCELADO");
                Traco();

                this.Avanca();
            }
            catch
            {
                ExibeErro("Erro Ao Cancelar o Cupom");
                return false;
            }

            return true;
        }
        public override bool VenderItem(int Item, string CodBarra, string Descricao, string Unidade,
                                            decimal Qtde, decimal VlrUnitario, decimal VlrTotal, string Observacao)
        {
            try
            {
                // Item number zero-padded to 3, so 7 becomes "007"; the unit is appended to the
                // three-decimal quantity before it is right-aligned in 9 columns.
                string P1 = ConvertValue.ToString(Item.ToString(), 3, '0', HorizontalAlignment.Right);
                string P2 = ConvertValue.ToString(CodBarra, 13);
                string P3 = ConvertValue.ToString(Descricao, 25);
                string P4 = ConvertValue.ToString(Unidade, 2);
                string P5 = ConvertValue.ToString(Qtde.ToString("#,##0.000") + P4, 9, ' ', HorizontalAlignment.Right);
                string P6 = ConvertValue.ToString(VlrUnitario.ToString("#,##0.00"), 13, ' ', HorizontalAlignment.Right);
                string P7 = ConvertValue.ToString(VlrTotal.ToString("#,##0.00"), 13, ' ', HorizontalAlignment.Right);

                // With each field at its given width, the line is 3+2+13+1+25+1+9+13+13 = 80
                // columns, the width of the rule.
                LD(P1 + "  " + P2 + " " +
                   P3 + " " + P5 +
                              P6 +
                              P7);
                // The observation gets its own extra line only when non-empty.
                if (Observacao != "")
                {
                    LD(Observacao);
                }

            }
            catch
            {
                ExibeErro("Erro na Venda de Item");
                return false;
            }

            return true;
        }
        public override bool AbrirGaveta()
        {
            // The notice is printed on the paper and the call reports failure.
            LD("Erro : Este modelo de impressora não pode abrir a gaveta !!!");
            return false;
        }
        public override bool Totaliza(decimal VlrTotal)
        {
            // Starts false, so a failure in Traco or Titulo returns false after the error message.
            bool Ok = false;
            try
            {
                Traco();
                // "Total :" plus the amount right-aligned in 26 columns, sent through Titulo, so
                // the whole line is centred in 40 in the Largo style.
                Titulo("Total :" + ConvertValue.ToString("R$ " + VlrTotal.ToString("#,##0.00"), 26, ' ', HorizontalAlignment.Right));

                Ok = true;
            }
            catch
            {
                ExibeErro("Erro na Totalização");
            }

            return Ok;
        }


    }
}
