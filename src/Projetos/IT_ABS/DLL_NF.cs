/*
 * Abstract base for receipt-printer drivers: subclasses implement the line output and the receipt
 * operations. ImprimirValor and ImprimirChar wrap a protected call, catch any exception, report it
 * through the overridable ExibeErro and return false instead of throwing. ImprimirLinhasCol is a
 * shared helper that wraps text into fixed-width lines sent through LD.
 */
using System;
using System.Windows.Forms;

namespace IT_ABS
{
    public abstract class DLL_NF
    {
        public enum _TipoCmdDual { Normal, Negrito, Largo }

        public string Porta;

        /// <summary>
        /// Virtual so that a subclass can capture the message instead of showing a modal dialog, as
        /// the tests do.
        /// </summary>
        protected virtual void ExibeErro(string Msg)
        {
            MessageBox.Show(Msg, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        protected void ImprimirLinhasCol(string Texto, int Colunas)
        {
            // CR LF is turned into LF before splitting, and each line goes out in chunks of
            // Colunas characters; the I == 0 check still sends an empty line once. For example, 85
            // characters at 80 columns give chunks of 80 and 5.
            foreach (string Linha in Texto.Replace("\r\n", "\n").Split('\n'))
                for (int I = 0; I == 0 || I < Linha.Length; I += Colunas)
                    LD(Linha.Substring(I, Math.Min(Colunas, Linha.Length - I)));
        }

        protected abstract void LD(string Texto);
        protected abstract void LD(char C);
        protected abstract void LD(string Texto, _TipoCmdDual Tipo);
        protected abstract void InsereValor(string Caption, decimal Valor);
        protected abstract void CabecalhoCupom(string NomeDoc, int NrCupom, string MsgCabecalho);

        public abstract bool Avanca(int Linhas);
        public abstract bool Avanca();
        public abstract bool Traco();
        public abstract bool Titulo(string Texto);
        public abstract void CabecalhoNF(string MsgCabecalho);
        public abstract void RodapeNF(string MsgRodape);
        public abstract bool AbrirCupom(string NomeDoc, int NrCupom, string MsgCabecalho);
        public abstract bool CancelarCupom(string NomeDoc, int NrCupom, string MsgCabecalho);
        public abstract bool VenderItem(int Item, string CodBarra, string Descricao, string Unidade,
                                        decimal Qtde, decimal VlrUnitario, decimal VlrTotal, string Observacao);
        public abstract bool AbrirGaveta();
        public abstract bool Totaliza(decimal VlrTotal);

        public bool ImprimirValor(string Caption, decimal Valor)
        {
            try
            {
                InsereValor(Caption, Valor);
            }
            catch
            {
                ExibeErro("Erro ao Imprimir o Valor");
                return false;
            }

            return true;
        }
        public bool ImprimirChar(char C)
        {
            try
            {
                LD(C);
            }
            catch
            {
                ExibeErro("Erro ao Imprimir o Caracter");
                return false;
            }

            return true;
        }
    }
}
