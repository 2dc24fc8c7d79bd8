/*
 * Declares the storage contract for queue entries: creating, updating, deleting and looking up
 * QueueEntry records by id, protocol or filter lists. It also covers ResponseHistoryEntry lookups
 * and two parameterless maintenance calls.
 */
using System;
using System.Collections.Generic;
using Beans;

namespace Elvetia.Queue.Consumer.Dao
{
	/// <summary>
	/// Because the interface extends IDisposable, callers should dispose an implementation, for
	/// example with a using block, once they are done with it.
	/// </summary>
	public interface IQueueDao : IDisposable
	{
		void Vacuum();

		QueueEntry Create(QueueEntry Entry);

		QueueEntry Update(QueueEntry Entry);

        void UpdateHistory(QueueEntry Entry);

		void Delete(string Id);

		void Delete(string Type, bool Sended, bool Warning, bool Error, int LastDayToPreserve);

        void DeleteAllPrescriptionByProjectName(string ProjectName);

        void DeleteRHChild(string Id);

		QueueEntry Get(string Id);

		QueueEntry GetByProtocol(string Id);

		QueueEntry GetByProtocolAndProject(string Id, string Project);

        List<ResponseHistoryEntry> GetRHEntry(string Id);

        void CheckDb();

        List<QueueEntry> Get(List<string> Projects, List<string> Statuses, List<string> RecordTypes, List<IdMwUser> UsersIdMw,
		    List<string> CertificateNames, List<string> OrderBy, List<DateTime> IntervalDates, List<string> SubTypes);

		int GetCount(List<string> Statuses, List<IdMwUser> Users, List<string> RecordTypes);
	}
}
