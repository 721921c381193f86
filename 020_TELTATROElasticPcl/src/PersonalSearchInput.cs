/*
 * Maps one search made by a user to the personal-search type, with the input and the time it was
 * made. Type always reads personal-search, and the join field from PersonalData links the search
 * to a user.
 */
using System;
using Nest;

namespace TELTATRO.ElasticPcl
{
    [ElasticsearchType(RelationName = "personal-search")]
    public class PersonalSearchInput : PersonalData, IElasticSearchInput
    {
        [Text(Name = "input")]
        public string Input { get; set; }

        [Date(Name = "date_searched")]
        public DateTime DateSearched { get; set; }

        [Text(Name = "type")]
        public string Type => "personal-search";

        public PersonalSearchInput() { }
        public PersonalSearchInput(string input, DateTime date)
        {
            Input = input;
            DateSearched = date;
        }
    }
}
