/*
 * Razor page model whose OnGet is empty, so a GET loads no data.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;

namespace BcRead.Views.Home
{
    public class ItemViewModel : PageModel
    {
        public void OnGet()
        {
        }
    }
}
