/*
 * Login form model; both ID and password are required, so validation fails with each attribute's
 * message when empty.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace BcRead.ViewModel
{
    public class LoginViewModel
    {
        [Required(ErrorMessage = "사용자 ID 를 입력하세요.")]
        public string Sawon_ID { get; set; }

        [Required(ErrorMessage = "비밀번호를 입력하세요.")]
        public string Sawon_Pass { get; set; }
    }
}
