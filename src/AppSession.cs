/*
 * Keeps the mutable state of one working session: identity, search inputs, paging and scroll
 * position, status flags, the settings object, lists of targets, results, logs and ids, and
 * insert/update/ignore tallies. The constructor gives every member except TargetNumberOfPages a
 * starting value. Callers then read and write the members through plain properties that do no
 * checking. SetData swaps in new result and log lists and stamps LastUpdate, so LastUpdate tracks
 * construction and SetData calls, not every property change.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace Obsalin
{
    public class AppSession
    {
        private string code;
        private string name;
        private string lastProcess;
        private string searchKeyword;
        private string category;
        /// <summary>
        /// Defaults to 10 in the constructor; the setter accepts any int, including zero or
        /// negative values.
        /// </summary>
        private int targetLimit;
        private bool isDebug;
        private bool isLoadImage;
        /// <summary>
        /// Page and ScrollKe both start at 1, not 0.
        /// </summary>
        private int page;
        private int scrollKe;
        /// <summary>
        /// IsProcessing and IsStopScroll both start false; nothing in this class changes them
        /// afterwards, so they only move when a caller sets them.
        /// </summary>
        private bool isProcessing;
        private bool isStopScroll;
        private AppSettings cfg;
        private List<LeadTarget> targets;
        private List<Lead> results;
        private List<Log> logs;
        private List<string> listIds;
        private List<string> listIdsStr;
        /// <summary>
        /// JmlInsert, JmlUpdate and JmlIgnored start at 0 and change only through their setters;
        /// SetData leaves them as they are.
        /// </summary>
        private int jmlInsert;
        private int jmlUpdate;
        private int jmlIgnored;
        private DateTime lastUpdate;
        /// <summary>
        /// The only field the constructor does not set, so it stays null until assigned.
        /// </summary>
        private string targetNumberOfPages;

        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string LastProcess
        {
            get { return lastProcess; }
            set { lastProcess = value; }
        }
        public string SearchKeyword
        {
            get { return searchKeyword; }
            set { searchKeyword = value; }
        }
        public string Category
        {
            get { return category; }
            set { category = value; }
        }
        public int TargetLimit
        {
            get { return targetLimit; }
            set { targetLimit = value; }
        }
        public bool IsDebug
        {
            get { return isDebug; }
            set { isDebug = value; }
        }
        public bool IsLoadImage
        {
            get { return isLoadImage; }
            set { isLoadImage = value; }
        }
        public int Page
        {
            get { return page; }
            set { page = value; }
        }
        public int ScrollKe
        {
            get { return scrollKe; }
            set { scrollKe = value; }
        }
        public bool IsProcessing
        {
            get { return isProcessing; }
            set { isProcessing = value; }
        }
        public bool IsStopScroll
        {
            get { return isStopScroll; }
            set { isStopScroll = value; }
        }
        public AppSettings Cfg
        {
            get { return cfg; }
            set { cfg = value; }
        }

        public List<LeadTarget> Targets
        {
            get { return targets; }
            set { targets = value; }
        }

        public List<Lead> Results
        {
            get { return results; }
            set { results = value; }
        }

        public List<Log> Logs
        {
            get { return logs; }
            set { logs = value; }
        }

        public List<string> ListIds
        {
            get { return listIds; }
            set { listIds = value; }
        }

        public List<string> ListIdsStr
        {
            get { return listIdsStr; }
            set { listIdsStr = value; }
        }

        public int JmlInsert
        {
            get { return jmlInsert; }
            set { jmlInsert = value; }
        }

        public int JmlUpdate
        {
            get { return jmlUpdate; }
            set { jmlUpdate = value; }
        }

        public int JmlIgnored
        {
            get { return jmlIgnored; }
            set { jmlIgnored = value; }
        }

        public DateTime LastUpdate
        {
            get { return lastUpdate; }
            set { lastUpdate = value; }
        }

        public string TargetNumberOfPages
        {
            get { return targetNumberOfPages; }
            set { targetNumberOfPages = value; }
        }

        /// <summary>
        /// Every list is created empty, so callers can add to them without a null check; the other
        /// string members start as empty strings. Code, Name and cfg are stored as passed, with no
        /// null check.
        /// </summary>
        public AppSession(string code, string name, AppSettings cfg)
        {
            this.Code = code;
            this.Name = name;
            this.LastProcess = "";
            this.SearchKeyword = "";
            this.Category = "";
            this.TargetLimit = 10;
            this.IsDebug = false;
            this.IsLoadImage = false;
            this.Page = 1;
            this.ScrollKe = 1;
            this.IsProcessing = false;
            this.IsStopScroll = false;
            this.Cfg = cfg;
            this.Targets = new List<LeadTarget>();
            this.Results = new List<Lead>();
            this.Logs = new List<Log>();
            this.ListIds = new List<string>();
            this.ListIdsStr = new List<string>();
            this.JmlInsert = 0;
            this.JmlUpdate = 0;
            this.JmlIgnored = 0;
            // Stored in UTC, so compare it with DateTime.UtcNow rather than local time.
            this.LastUpdate = DateTime.UtcNow;
        }

        /// <summary>
        /// Stores the given lists themselves, not copies, so the caller and the session see each
        /// other's changes to them. A null argument leaves Results or Logs null. Targets, the id
        /// lists and the counters are untouched.
        /// </summary>
        public void SetData(List<Lead> results, List<Log> logs)
        {
            this.Results = results;
            this.Logs = logs;
            this.LastUpdate = DateTime.UtcNow;
        }
    }
}
