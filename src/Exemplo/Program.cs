namespace Exemplo
{
    // Faz o papel do programa de ponto de venda: cria o driver, indica a porta e imprime um cupom.
    class Program
    {
        static void Main(string[] Args)
        {
            IT_ABS.DLL_NF Impressora = new IT_LXNF.IT_LXNF();
            // Args[0] names the port, which is a device or a file. Without an argument, Main
            // throws before anything is printed.
            Impressora.Porta = Args[0];

            Impressora.AbrirCupom("Cupom", 1, "Mercado Exemplo - Rua das Flores, 100");
            Impressora.VenderItem(1, "7891234567890", "Arroz 5kg", "UN", 1, 25.90m, 25.90m, "");
            Impressora.VenderItem(2, "7891234567891", "Feijao 1kg", "UN", 2, 8.50m, 17.00m, "Promocao");
            // The caller works out the sums itself: 25.90 + 17.00 = 42.90, and the change is 50.00
            // - 42.90 = 7.10.
            Impressora.Totaliza(42.90m);
            Impressora.ImprimirValor("Dinheiro", 50.00m);
            Impressora.ImprimirValor("Troco", 7.10m);
            Impressora.RodapeNF("Obrigado pela preferencia!");
            Impressora.Avanca();
        }
    }
}
