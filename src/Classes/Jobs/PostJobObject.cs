/*
 * Defines the Newtonsoft.Json data shapes for job responses. Three envelope classes pair an
 * integer api_status with a data payload: a single PostDataObject, a list of PostDataObject, or a
 * list of JobDataObject. JobDataObject holds one application's fields plus nested job and user
 * objects. Every property carries NullValueHandling.Ignore, so a JSON null is skipped on read and
 * the property keeps its default, and null properties are left out when written.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Posts;

namespace GaldaLia.Classes.Jobs
{
    public class CreateJobObject
    {
        /// <summary>
        /// Status is a non-nullable int, so a missing or null api_status leaves it at 0, which
        /// reads the same as a real 0 from the server.
        /// </summary>
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        /// <summary>
        /// Unlike the list-shaped envelopes below, data here is a single post object.
        /// </summary>
        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public PostDataObject Data { get; set; }
    }

    public class FetchJobApplyObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        /// <summary>
        /// Each entry is an application record (JobDataObject), not a post, so this envelope cannot
        /// be read with the post-based classes.
        /// </summary>
        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<JobDataObject> Data { get; set; }
    }

    public class JobByPageObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        /// <summary>
        /// Same envelope as CreateJobObject, but data is a JSON array read into a list; the list
        /// stays null when data is absent or null.
        /// </summary>
        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<PostDataObject> Data { get; set; }
    }

    /// <summary>
    /// Every scalar field, including ids, dates and time, is kept as a raw string, so no number or
    /// date parsing happens during deserialization.
    /// </summary>
    public class JobDataObject
    {
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("user_id", NullValueHandling = NullValueHandling.Ignore)]
        public string UserId { get; set; }

        [JsonProperty("job_id", NullValueHandling = NullValueHandling.Ignore)]
        public string JobId { get; set; }

        [JsonProperty("page_id", NullValueHandling = NullValueHandling.Ignore)]
        public string PageId { get; set; }

        [JsonProperty("user_name", NullValueHandling = NullValueHandling.Ignore)]
        public string UserName { get; set; }

        [JsonProperty("phone_number", NullValueHandling = NullValueHandling.Ignore)]
        public string PhoneNumber { get; set; }

        [JsonProperty("location", NullValueHandling = NullValueHandling.Ignore)]
        public string Location { get; set; }

        [JsonProperty("email", NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }

        /// <summary>
        /// The three answers are separate fixed fields, one per question, rather than a list, so a
        /// fourth answer would need a new property.
        /// </summary>
        [JsonProperty("question_one_answer", NullValueHandling = NullValueHandling.Ignore)]
        public string QuestionOneAnswer { get; set; }

        [JsonProperty("question_two_answer", NullValueHandling = NullValueHandling.Ignore)]
        public string QuestionTwoAnswer { get; set; }

        [JsonProperty("question_three_answer", NullValueHandling = NullValueHandling.Ignore)]
        public string QuestionThreeAnswer { get; set; }

        [JsonProperty("position", NullValueHandling = NullValueHandling.Ignore)]
        public string Position { get; set; }

        [JsonProperty("where_did_you_work", NullValueHandling = NullValueHandling.Ignore)]
        public string WhereDidYouWork { get; set; }

        [JsonProperty("experience_description", NullValueHandling = NullValueHandling.Ignore)]
        public string ExperienceDescription { get; set; }

        /// <summary>
        /// Start and end dates are stored as text exactly as received, with no format enforced.
        /// </summary>
        [JsonProperty("experience_start_date", NullValueHandling = NullValueHandling.Ignore)]
        public string ExperienceStartDate { get; set; }

        [JsonProperty("experience_end_date", NullValueHandling = NullValueHandling.Ignore)]
        public string ExperienceEndDate { get; set; }

        [JsonProperty("time", NullValueHandling = NullValueHandling.Ignore)]
        public string Time { get; set; }

        /// <summary>
        /// Nested objects are read into their own types; a missing or null key leaves them null, so
        /// check before use.
        /// </summary>
        [JsonProperty("job_info", NullValueHandling = NullValueHandling.Ignore)]
        public JobInfoObject JobInfo { get; set; }

        [JsonProperty("user_data", NullValueHandling = NullValueHandling.Ignore)]
        public UserDataObject UserData { get; set; }
    }
}
