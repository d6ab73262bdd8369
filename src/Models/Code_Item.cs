/*
 * Entity for an item code table keyed by a varchar(100) Item_Code. It has three required name
 * columns plus optional size, unit and memo. Required makes those names non-nullable and fails
 * model validation when absent.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BcRead.Models
{
    public class Code_Item
    {
        [Key]     
        [Column(TypeName = "varchar(100)")]
        public string Item_Code { get; set; }

        [Required]
        public string Item_Name { get; set; }

        [Required]
        public string Item_Name2 { get; set; }

        [Required]
        public string Item_Name3 { get; set; }

        [Column(TypeName = "varchar(100)")]
        public string Item_Size { get; set; }

        [Column(TypeName = "varchar(100)")]
        public string Item_Unit { get; set; }

        public string Item_Memo { get; set; }
    }
}
