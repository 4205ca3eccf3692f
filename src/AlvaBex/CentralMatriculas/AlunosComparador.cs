/*
 * Carries a NIF and CodigoInterno string pair, with no validation or logic.
 */
namespace AlvaBex.CentralMatriculas
{
    public class AlunosComparador
    {
        public string NIF  { get; set; }
        public string CodigoInterno { get; set; }
    }
}
