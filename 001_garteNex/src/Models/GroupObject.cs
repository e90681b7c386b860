/*
 * Describes a group. Each new instance gets a fresh Guid as its ID, and BackgroundClr can be set
 * only within the assembly.
 */
using System;
using Xamarin.Forms;

namespace garteNex.Models
{
    public class GroupObject
    {
        public Guid ID { get; set; } = Guid.NewGuid();
        public int number { get; set; }
        public string title { get; set; }
        public bool selected { get; set; }
        public Color BackgroundClr { get; internal set; }
    }
}
