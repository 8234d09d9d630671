/*
 * Plain data holder for one diagram's eleven text sections, edited per session through
 * Utils.DiagramaAtual and passed to the report as its single data row.
 */
namespace WebApplication.DTO
{
    public class Diagrama
    {
        public string Filosofia { get; set; }
        public string QuestoesBasicas { get; set; }
        public string AssercoesDeValor { get; set; }
        public string Teoria { get; set; }
        public string AssercoesDeConhecimento { get; set; }
        public string Principios { get; set; }
        /// <summary>
        /// Filled from tbxTransformacoes.
        /// </summary>
        public string Tranformacoes { get; set; }
        public string SistemasConceituais { get; set; }
        public string Registros { get; set; }
        public string Conceitos { get; set; }
        public string Eventos { get; set; }
    }
}
