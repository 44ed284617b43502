/*
 * Holds one option, UseIOSReview, which the constructor sets to false.
 */
using UnityEngine;


namespace PaperPlaneTools
{
    public class RateBoxSettings
    {
        public RateBoxSettings()
        {
            this.UseIOSReview = false;
        }
        public bool UseIOSReview  {get; set;}


    }
}
