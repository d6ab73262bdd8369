/*
 * Entity keyed by the integer IT_No. Besides date, time, item code and a one-character IT_Gubun,
 * it copies the item's name, size and unit as required varchar(100) text, so a row carries those
 * values itself and needs no join on an item table.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BcRead.Models
{
    public class Inven_Temp
    {
        [Key]
        public int IT_No { get; set; }

        [Required]
        [Column(TypeName = "varchar(10)")]
        public string IT_Date { get; set; }

        [Required]
        [Column(TypeName = "varchar(10)")]
        public string IT_Time { get; set; }

        [Required]
        [Column(TypeName = "varchar(100)")]
        public string IT_Item { get; set; }

        [Required]
        [Column(TypeName = "varchar(100)")]
        public string IT_ItemName { get; set; }

        [Required]
        [Column(TypeName = "varchar(100)")]
        public string IT_Size { get; set; }

        [Required]
        [Column(TypeName = "varchar(100)")]
        public string IT_Unit { get; set; }

        [Required]
        [Column(TypeName = "varchar(1)")]
        public string IT_Gubun { get; set; }

        /// <summary>
        /// The Column attribute maps this property to a column named Ivn_Quty, so raw SQL must use
        /// that name while C# uses IT_Quty.
        /// </summary>
        [Column("Ivn_Quty")]
        public int IT_Quty { get; set; }
    }
}
