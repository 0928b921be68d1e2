/*
 * Holds validation rules for a log record as attributes on matching properties: every field is
 * required, and Title may hold at most 30 characters.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CALTAVIA.Entity.DbModel
{
    public class InnerDataAnnotations_T_Log
    {
        [Required]
        public Guid LogGuid { get; set; }
        [Required, StringLength(30)]
        public string Title { get; set; }
        [Required]
        public int Type { get; set; }
        [Required]
        public int Level { get; set; }
        [Required]
        public string Detail { get; set; }
        [Required]
        public DateTime CreateTime { get; set; }
    }
}
