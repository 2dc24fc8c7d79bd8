/*
 * Looks up a log4net repository by name among all existing ones, creates it when none matches, and
 * in either case loads its configuration from the given XML file and keeps watching that file for
 * changes.
 */
using System.IO;
using log4net;
using log4net.Config;
using log4net.Repository;

namespace Elvetia.Log
{
    public class LoggerManager
    {
        public static void AddToLogger(string repoName, FileInfo configFile)
        {
            ILoggerRepository logRepository = null;
            ILoggerRepository[] repositories = LogManager.GetAllRepositories();

            foreach (var repository in repositories)
            {
                if (repository.Name == repoName)
                {
                    logRepository = repository;
                    break;
                }
            }

            if (logRepository == null)
            {
                logRepository = LogManager.CreateRepository(repoName);
                XmlConfigurator.ConfigureAndWatch(logRepository, configFile);
            }
            else
            {
                // An existing repository is reconfigured too, not skipped.
                XmlConfigurator.ConfigureAndWatch(logRepository, configFile);
            }
        }
    }
}
