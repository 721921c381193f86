/*
 * A flat display row that gathers fields from topics, searches and users, each labeled with a
 * display name. Get reads a column by its property name and returns it as an object, so callers
 * can fill a table from a list of column names.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace TELTATRO.ElasticPcl
{
    public class Hit : IRow
    {
        [Display(Name = "ID")]
        public string Id { get; set; }

        [Display(Name = "Index")]
        public string Index { get; set; }

        [Display(Name = "Index Type")]
        public string IndexType { get; set; }

        [Display(Name = "Title")]
        public string Title { get; set; }

        [Display(Name = "Phrases")]
        public string Phrases { get; set; }

        [Display(Name = "Path")]
        public string Path { get; set; }

        [Display(Name = "Date Created")]
        public DateTime DateCreated { get; set; }

        [Display(Name = "Description")]
        public string Description { get; set; }

        [Display(Name = "Content")]
        public string Content { get; set; }

        [Display(Name = "IP Address")]
        public string IpAddress { get; set; }

        [Display(Name = "Search Input")]
        public string SearchInput { get; set; }

        [Display(Name = "Date")]
        public string DateSearched { get; set; }

        [Display(Name = "Last Searched")]
        public string DateLastSearched { get; set; }

        [Display(Name = "Search Count")]
        public int SearchCount { get; set; }

        /// <summary>
        /// Names must match the property names exactly, case included; an unknown name gives an
        /// empty string rather than null or an exception, so a misspelled column shows blank.
        /// </summary>
        public object Get(string property)
        {
            switch (property)
            {
                case "Id":
                    return Id;
                case "Index":
                    return Index;
                case "IndexType":
                    return IndexType;
                case "Title":
                    return Title;
                case "Phrases":
                    return Phrases;
                case "Path":
                    return Path;
                // Boxed DateTime, while DateSearched and DateLastSearched below are already
                // strings.
                case "DateCreated":
                    return DateCreated;
                case "Description":
                    return Description;
                case "Content":
                    return Content;
                case "IpAddress":
                    return IpAddress;
                case "SearchInput":
                    return SearchInput;
                case "DateSearched":
                    return DateSearched;
                case "DateLastSearched":
                    return DateLastSearched;
                // Returned as a boxed int.
                case "SearchCount":
                    return SearchCount;
            }

            return string.Empty;
        }
    }
}
