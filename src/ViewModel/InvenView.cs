/*
 * View model combining one Inven_Mast and one Code_Item with two separate date strings, IvnDate1
 * and IvnDate2.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BcRead.Models;

namespace BcRead.ViewModel
{
    public class InvenView
    {
        public Inven_Mast InvenMast { get; set; }

        public Code_Item CodeItem { get; set; }  

        public string IvnDate1 { get; set; }

        public string IvnDate2 { get; set; }
    }
}
