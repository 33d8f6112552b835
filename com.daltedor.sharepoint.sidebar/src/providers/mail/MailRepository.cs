using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.obvaro.data;
using java.sql;
using java.util;

namespace com.daltedor.sharepoint.sidebar.providers.mail
{
	/// <summary>
	/// The contacts of the mail Outlook sees, kept in the sidebar's database: each contact's latest
	/// details, its mail activities (who wrote to whom and when) and when it was last recommended.
	/// Each call takes its own connection; a write runs in one transaction and rolls back on any
	/// SQLException, which is rethrown as RepositoryException.
	/// </summary>
	public class MailRepository : DBRepository, IMailRepository
	{
		public MailRepository(string dbName, string dbPassword, string dbFeatures)
			: base(dbName, dbPassword, dbFeatures)
		{
		}

		protected internal override string[] getDdlStatements()
		{
			return new string[] { Messages.MailRepository_CreateContactsTable, Messages.MailRepository_CreateDetailsTable, Messages.MailRepository_CreateActivitiesTable };
		}

		/// <summary>
		/// Contacts without an address are skipped. Returns the contacts as now stored, with all
		/// their activities.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual IContact[] persistData(params IContact[] contacts)
		{
			ArrayList emails = new ArrayList();
			Connection connection = getConnection();
			PreparedStatement contact = null;
			PreparedStatement details = null;
			PreparedStatement activity = null;
			try
			{
				connection.setAutoCommit(false);
				contact = connection.prepareStatement(Messages.MailRepository_InsertContact);
				details = connection.prepareStatement(Messages.MailRepository_InsertDetails);
				activity = connection.prepareStatement(Messages.MailRepository_InsertActivity);
				foreach (IContact c in contacts)
				{
					string email = c.getObvaroId();
					if (JTextUtil.IsNullOrEmpty(email))
					{
						continue;
					}
					emails.add(email);
					contact.setString(1, email);
					contact.executeUpdate();
					string[] values = { email, c.getDisplayName(), c.getJobTitle(), c.getDepartment(), c.getMobilePhone(), c.getBusinessPhone(), c.getAccountName(), c.getProviderId() };
					for (int i = 0; i < values.Length; i++)
					{
						details.setString(i + 1, values[i]);
					}
					details.executeUpdate();
					foreach (IActivity a in c.getActivities())
					{
						activity.setString(1, email);
						activity.setInt(2, a.getActivityType());
						activity.setTimestamp(3, new Timestamp(DateTimeConverter.convertToDate(a.getDate(), false).getTime()));
						activity.executeUpdate();
					}
				}
				commitConnection(connection);
			}
			catch (SQLException e)
			{
				rollbackConnection(connection);
				throw new RepositoryException("Failed persisting contacts", e);
			}
			finally
			{
				closeStatement(contact);
				closeStatement(details);
				closeStatement(activity);
				closeConnection(connection);
			}
			return emails.isEmpty() ? new IContact[0] : getContacts((string[])emails.toArray(new string[0]));
		}

		/// <summary>
		/// The contacts with a mail activity after the given time.
		/// </summary>
		public virtual IContact[] getRecent(Calendar c)
		{
			return query(Messages.MailRepository_SelectRecent, new Timestamp(c.getTimeInMillis()));
		}

		/// <summary>
		/// The contacts at the given addresses (compared ignoring case), all contacts when none is
		/// given.
		/// </summary>
		public virtual IContact[] getContacts(params string[] emails)
		{
			if (emails == null || emails.Length == 0)
			{
				return query(Messages.MailRepository_SelectContact, (object)null);
			}
			ArrayList contacts = new ArrayList();
			foreach (string email in emails)
			{
				contacts.addAll(Arrays.asList(query(Messages.MailRepository_SelectContact, email)));
			}
			return (IContact[])contacts.toArray(new IContact[0]);
		}

		/// <summary>
		/// The contacts with most mail activities since earliestDate, busiest first, leaving out
		/// those recommended since then; each counts its activities.
		/// </summary>
		public virtual IContact[] getSuggestedColleagues(int limit, Calendar earliestDate)
		{
			Timestamp since = new Timestamp(earliestDate.getTimeInMillis());
			return query(Messages.MailRepository_SelectSuggested, since, since, java.lang.Integer.valueOf(limit));
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void hideRecommendation(string contact)
		{
			update(Messages.MailRepository_HideContact, new Timestamp(java.lang.System.currentTimeMillis()), contact);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void deleteContacts()
		{
			foreach (string table in new string[] { "MAIL_ACTIVITIES", "CONTACT_DETAILS", "CONTACTS" })
			{
				update(JTextUtil.format(Messages.MailRepository_DeleteContacts, new object[] { table }));
			}
		}

		private void update(string sql, params object[] values)
		{
			Connection connection = getConnection();
			PreparedStatement statement = null;
			try
			{
				statement = prepare(connection, sql, values);
				statement.executeUpdate();
			}
			catch (SQLException e)
			{
				throw new RepositoryException("Failed updating contacts", e);
			}
			finally
			{
				closeStatement(statement);
				closeConnection(connection);
			}
		}

		/// <summary>
		/// Rows come ordered by address, one per activity; the columns are the address, display
		/// name, job title, department, mobile and business phone, account name and provider id,
		/// then an activity's type and date, or the number of activities.
		/// </summary>
		private IContact[] query(string sql, params object[] values)
		{
			ArrayList contacts = new ArrayList();
			Connection connection = getConnection();
			PreparedStatement statement = null;
			try
			{
				statement = prepare(connection, sql, values);
				ResultSet set = statement.executeQuery();
				bool counted = set.getMetaData().getColumnCount() == 9;
				Contact current = null;
				while (set.next())
				{
					if (current == null || !java.lang.String.instancehelper_equals(current.getObvaroId(), set.getString(1)))
					{
						current = new Contact(set.getString(1), set.getString(2), set.getString(3), set.getString(4), set.getString(5), set.getString(6), set.getString(7), set.getString(8), null);
						contacts.add(current);
					}
					if (counted)
					{
						current.setActivityCount(set.getInt(9));
					}
					else if (set.getTimestamp(10) != null)
					{
						current.addActivity(DateTimeConverter.convertToDateTime(set.getTimestamp(10), false), set.getInt(9));
					}
				}
			}
			catch (SQLException e)
			{
				throw new RepositoryException("Failed reading contacts", e);
			}
			finally
			{
				closeStatement(statement);
				closeConnection(connection);
			}
			return (IContact[])contacts.toArray(new IContact[0]);
		}

		private static PreparedStatement prepare(Connection connection, string sql, object[] values)
		{
			PreparedStatement statement = connection.prepareStatement(sql);
			for (int i = 0; i < values.Length; i++)
			{
				statement.setObject(i + 1, values[i]);
			}
			return statement;
		}
	}
}
