/*
 * Entity whose only column, Com_Date, is a varchar(10) key with no other data.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace BcRead.Models
{
    public class Code_Com
    {
        [Key]
        [Column(TypeName = "varchar(10)")]
        public string Com_Date { get; set; }
    }
}
