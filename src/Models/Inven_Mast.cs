/*
 * Entity for inventory records keyed by the integer Ivn_No. Date and time are stored as
 * varchar(10) strings, the item as a varchar(100) code and Ivn_Gubun as a one-character varchar.
 * Ivn_Sawon and Ivn_Quty are plain ints with no Required attribute.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BcRead.Models
{
    public class Inven_Mast
    {
        [Key]
        public int Ivn_No { get; set; }

        [Required]
        [Column(TypeName = "varchar(10)")]
        public string Ivn_Date { get; set; }

        [Required]
        [Column(TypeName = "varchar(10)")]
        public string Ivn_Time { get; set; }

        [Required]
        [Column(TypeName = "varchar(100)")]
        public string Ivn_Item { get; set; }

        [Required]
        public int Ivn_Ticket { get; set; }

        [Required]     
        [Column(TypeName = "varchar(1)")]
        public string Ivn_Gubun { get; set; }

        public int Ivn_Sawon { get; set; }

        public int Ivn_Quty { get; set; }
    }
}
