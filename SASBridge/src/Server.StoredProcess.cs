using System;

namespace SASBridge
{
    public partial class Server
    {
        /// <summary>
        /// Runs a program file through the stored process service: its folder is the repository and
        /// its name without ".sas" the stored process. A failed data step makes the result false,
        /// and so does an exception, with errormsg set. The log is written when Log is set.
        /// </summary>
        public bool ExecuteStoredProcess(GARRETRA.Workspace SASws, string File, string[] Args, ref GARRETRA.ResultPackage ResultsPackage)
        {
            GARRETRA.LanguageService language = null;
            GARRETRA.CILanguageEvents_StepErrorEventHandler stepError = new GARRETRA.CILanguageEvents_StepErrorEventHandler(DataStepError);
            int cut = File.LastIndexOf(FileDelim());
            string Name = File.Substring(cut + 1);
            if (Name.ToLower().EndsWith(".sas")) Name = Name.Substring(0, Name.Length - 4);

            StoredProcessRC = true;
            try
            {
                language = SASws.LanguageService;
                language.StepError += stepError;
                language.StoredProcessService.Repository = "file:" + File.Substring(0, cut);
                language.StoredProcessService.ExecuteWithResults(Name, string.Join(" ", Args), out ResultsPackage);
            }
            catch (Exception e)
            {
                errormsg = e.Message;
                StoredProcessRC = false;
            }
            finally
            {
                if (language != null) language.StepError -= stepError;
            }
            if (log != null && log.Length > 0) WriteLog();
            return StoredProcessRC;
        }
    }
}
