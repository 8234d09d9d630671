/*
 * Carries one user row as seven settable properties, with no checks; the tests build these to
 * insert and change users.
 */
namespace WebApplication.DTO
{
    public class USUARIO
    {
        public int id_usu { get; set; }
        public string nome { get; set; }
        public string fone { get; set; }
        public string celular { get; set; }
        public string email { get; set; }
        public string login { get; set; }
        public string senha { get; set; }
    }
}
