/*
 * Maps node IDs to paths under one root entry. Each node lives in a branch directory named '_'
 * plus the first three characters of its ID string, and keeps its data in a JSON file named after
 * the node directory. isBranchDirectory recognises such branch names when scanning the root.
 */
using cytanor.id;
using cytanor.persistence;
using java.lang;

namespace cytanor.usersandgroups.api
{
	public class FileSystemPersistenceDirectoryStructure : Object
	{
		public const int BRANCH_DIR_NAME_LENGTH_WITHOUT_PREFIX = 3;

		public const char BRANCH_DIR_NAME_PREFIX = '_';

		private readonly PersistenceEntry directory;

		public FileSystemPersistenceDirectoryStructure(PersistenceEntry directory)
		{
			if (directory == null)
			{
				throw new IllegalArgumentException("directory must not be null");
			}
			this.directory = directory;
		}

		public virtual PersistenceEntry getJsonDataFile(GUID nodeID)
		{
			PersistenceEntry nodeDirectory = this.getNodeDirectory(nodeID);
			return global::cytanor.usersandgroups.api.FileSystemPersistenceDirectoryStructure.getJsonDataFile(nodeDirectory);
		}

		public virtual PersistenceEntry getNodeDirectory(GUID nodeID)
		{
			// For an ID string starting with "k7q" this gives root/_k7q/id.
			return this.getBranchDirectory(nodeID).resolve(nodeID.toString());
		}

		public virtual NodeIdIterator getNodeIdIterator(string extraFileName)
		{
			return new NodeIdIterator(this.directory, extraFileName);
		}

		/// <summary>
		/// Any exception from GUID.checkID counts as invalid.
		/// </summary>
		private static bool isValidId(string str)
		{
			try
			{
				GUID.checkID(str);
				return true;
			}
			catch (global::System.Exception)
			{
				return false;
			}
		}

		public virtual PersistenceEntry getBranchDirectory(GUID nodeID)
		{
			string value = new StringBuilder().append(BRANCH_DIR_NAME_PREFIX).append(String.instancehelper_substring(nodeID.toString(), 0, BRANCH_DIR_NAME_LENGTH_WITHOUT_PREFIX)).toString();
			return this.directory.resolve(value);
		}

		public static PersistenceEntry getJsonDataFile(PersistenceEntry node)
		{
			// A node directory named X yields X/X.json.
			return node.resolve(new StringBuilder().append(node.getName()).append(".json").toString());
		}

		public static bool isBranchDirectory(PersistenceEntry file)
		{
			string name = file.getName();
			if (!String.instancehelper_startsWith(name, String.valueOf(BRANCH_DIR_NAME_PREFIX)))
			{
				return false;
			}
			// Only names of exactly four characters, the prefix plus three, pass; the three
			// characters after the prefix must then satisfy GUID.checkID.
			if (String.instancehelper_length(name) != BRANCH_DIR_NAME_LENGTH_WITHOUT_PREFIX + String.instancehelper_length(String.valueOf(BRANCH_DIR_NAME_PREFIX)))
			{
				return false;
			}
			string str = String.instancehelper_substring(name, 1);
			return global::cytanor.usersandgroups.api.FileSystemPersistenceDirectoryStructure.isValidId(str);
		}
	}
}
