/*
 * View model pairing a list of Code_Item rows with a SelectList for a drop-down and two separate
 * name strings for the view.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.AspNetCore.Mvc.Rendering;
using BcRead.Models;

namespace BcRead.ViewModel
{
    public class CodeItemView
    {
        public List<Code_Item> ItemViews { get; set; }

        public SelectList ItemLists { get; set; }

        public string ItemName { get; set; }

        public string ItemName2 { get; set; }
    }
}
