/*
 * Holds the tool's user-facing texts as settable properties with English defaults, plus two nested
 * groups for log texts about clearing the cache and restarting the browser.
 */
using Sunny.UI;

namespace Obsalin
{
    /// <summary>The texts of the tool, in English; "ⓧ" stands for the tool's name.</summary>
    public class Translations : BaseConfig<Translations>
    {
        public string Category { get; set; } = "Category";
        public string LimitResults { get; set; } = "Limit Results";
        public string Data { get; set; } = "Data";
        public string SaveToList { get; set; } = "Save To List";
        public string Options { get; set; } = "Options";
        public string IsDebug { get; set; } = "Debug";
        public string IsLoadImages { get; set; } = "Load images";
        public string Start { get; set; } = "Start";
        public string Stop { get; set; } = "Stop";
        public string Continue { get; set; } = "Continue";
        public string ExportToExcel { get; set; } = "Export to Excel";
        public string OtherOptions { get; set; } = "Other options";
        public string Actions { get; set; } = "Actions";
        public string ClearCache { get; set; } = "Clear cache";
        public string Test { get; set; } = "Test";
        public string Process { get; set; } = "Process";
        public string Results { get; set; } = "Results";
        public string Logs { get; set; } = "Logs";
        public string Time { get; set; } = "Time";
        public string Message { get; set; } = "Message";
        public string ReadyToStart { get; set; } = "Ready to start";
        public string SessionNotCompleted { get; set; } = "The last session of ⓧ was not completed. Continue it?";
        public string Starting { get; set; } = "Starting";
        public string StopByUser { get; set; } = "Stopped by the user";
        public string SelectListBeforeStart { get; set; } = "Select a list to save to before you start.";
        /// <summary>
        /// Its only content is the {0} slot, so string.Format with this text returns the first
        /// argument's text unchanged.
        /// </summary>
        public string InputMultipleValue { get; set; } = "{0}";
        public string SaveList { get; set; } = "Saving the list…";
        public string GetList { get; set; } = "Getting the list";
        public string GetDetail { get; set; } = "Getting details";
        public string NextPage { get; set; } = "Next page";
        public string DuplicateData { get; set; } = "is already in the results";
        public string NoResultStop { get; set; } = "No results found, stopping";
        public string Completed { get; set; } = "ⓧ has completed the process.";
        public string Successfully { get; set; } = "Done successfully";
        public string SessionSaved { get; set; } = "Session saved";
        /// <summary>
        /// {0} is the slot that string.Format fills with where the results went.
        /// </summary>
        public string ExportedTo { get; set; } = "The results were exported to {0}";
        public string Filters { get; set; } = "Filters";
        public string Login { get; set; } = "Login";
        public string Username { get; set; } = "Username";
        public string Password { get; set; } = "Password";
        public string IsSaveOnlyHasPhone { get; set; } = "Save only results with a phone number";
        public string Interval { get; set; } = "Interval";
        public string Seconds { get; set; } = "seconds";
        public string FilterBlockedUrls { get; set; } = "Blocked URLs (separated by ;)";
        public string ResetDefault { get; set; } = "Reset default";
        public string PhoneInitial { get; set; } = "phone numbers starting like this are kept";
        /// <summary>
        /// Both groups start as new instances, so their texts can be read without null checks
        /// unless a caller sets a group to null. Each group has a ClearingCache text; GettingLog's
        /// is shown while clearing and SuccessLog's after it.
        /// </summary>
        public GettingLogTexts GettingLog { get; set; } = new();
        public SuccessLogTexts SuccessLog { get; set; } = new();

        public class GettingLogTexts
        {
            public string ClearingCache { get; set; } = "Clearing the cache…";
        }

        public class SuccessLogTexts
        {
            public string ClearingCache { get; set; } = "The cache was cleared";
            public string RestartingBrowser { get; set; } = "The browser was restarted";
        }
    }
}
