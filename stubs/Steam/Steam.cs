// Stand-in for Steam's remote storage and Workshop, as used by PublishDia.
// This is not Steam and does not talk to it: the "cloud" files and the
// published Workshop items are kept in a local folder, GATEWAYS_STEAM_DIR if
// that environment variable is set, else SteamRemoteStorage beside the program.
// Written from its callers in this editor; results follow Steam's EResult
// codes (1 = OK, 2 = Fail, 9 = FileNotFound) and callbacks are called
// synchronously before the call returns.
//
// Records file (published.dat, BinaryWriter): int count, then for each item
// ulong id, string file, string preview, string title, string description,
// int visibility.

using System;
using System.Collections.Generic;
using System.IO;

namespace GatewaysEditor
{
    internal static class Steam
    {
        private const uint ResultOK = 1;
        private const uint ResultFail = 2;
        private const uint ResultFileNotFound = 9;
        private const string RecordsFileName = "published.dat";

        public enum ERemoteStoragePublishedFileVisibility
        {
            k_ERemoteStoragePublishedFileVisibilityPublic = 0,
            k_ERemoteStoragePublishedFileVisibilityFriendsOnly = 1,
            k_ERemoteStoragePublishedFileVisibilityPrivate = 2,
        }

        public unsafe struct FileList
        {
            public int m_nResultsReturned;
            public int m_nTotalResultCount;
            public fixed ulong m_rgPublishedFileId[50];
        }

        public struct FileInfo
        {
            public string m_pchFileName;
        }

        public delegate void EnumerateUserPublishedFiles_Callback(uint result, ref FileList list);
        public delegate void GetPublishedFileDetails_Callback(uint result, ref FileInfo info);
        public delegate void FileShare_Callback(uint success, ulong filehandle);
        public delegate void PublishWorkshopFile_Callback(uint success, ulong filehandle);
        public delegate void CommitPublishedFileUpdate_Callback(uint result);

        private class Item
        {
            public ulong Id;
            public string File;
            public string Preview;
            public string Title;
            public string Description;
            public int Visibility;
        }

        private class Update
        {
            public ulong Id;
            public string File;
            public string Preview;
            public string Title;
            public string Description;
            public int? Visibility;
        }

        private static readonly Dictionary<ulong, Update> updates = new Dictionary<ulong, Update>();
        private static ulong nextUpdateHandle = 1;

        public static bool C_SteamRemoteStorage_FileWrite(string name, byte[] data, int size)
        {
            if (!IsValidName(name) || data == null || size < 0 || size > data.Length)
            {
                return false;
            }
            try
            {
                using (FileStream stream = new FileStream(PathOf(name), FileMode.Create, FileAccess.Write))
                {
                    stream.Write(data, 0, size);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void C_SteamRemoteStorage_FileShare(string name, FileShare_Callback callback)
        {
            if (!IsStored(name))
            {
                callback(ResultFileNotFound, 0);
                return;
            }
            callback(ResultOK, HandleOf(name));
        }

        public static void C_SteamRemoteStorage_PublishWorkshopFile(
            string file,
            string preview,
            uint appid,
            string title,
            string description,
            ERemoteStoragePublishedFileVisibility visibility,
            PublishWorkshopFile_Callback callback)
        {
            if (!IsStored(file) || !IsStored(preview))
            {
                callback(ResultFileNotFound, 0);
                return;
            }
            Item item = new Item();
            try
            {
                List<Item> items = Load();
                ulong id = 0;
                foreach (Item existing in items)
                {
                    id = Math.Max(id, existing.Id);
                }
                item.Id = id + 1;
                item.File = file;
                item.Preview = preview;
                item.Title = title ?? "";
                item.Description = description ?? "";
                item.Visibility = (int)visibility;
                items.Add(item);
                Save(items);
            }
            catch (Exception)
            {
                callback(ResultFail, 0);
                return;
            }
            callback(ResultOK, item.Id);
        }

        public static unsafe void C_SteamRemoteStorage_EnumerateUserPublishedFiles(
            int start,
            EnumerateUserPublishedFiles_Callback callback)
        {
            FileList list = new FileList();
            List<Item> items;
            try
            {
                items = Load();
            }
            catch (Exception)
            {
                callback(ResultFail, ref list);
                return;
            }
            list.m_nTotalResultCount = items.Count;
            for (int i = Math.Max(start, 0); i < items.Count && list.m_nResultsReturned < 50; i++)
            {
                list.m_rgPublishedFileId[list.m_nResultsReturned] = items[i].Id;
                list.m_nResultsReturned++;
            }
            callback(ResultOK, ref list);
        }

        public static void C_SteamRemoteStorage_GetPublishedFileDetails(
            ulong id,
            GetPublishedFileDetails_Callback callback)
        {
            FileInfo info = new FileInfo();
            Item item;
            try
            {
                item = Find(Load(), id);
            }
            catch (Exception)
            {
                callback(ResultFail, ref info);
                return;
            }
            if (item == null)
            {
                callback(ResultFileNotFound, ref info);
                return;
            }
            info.m_pchFileName = item.File;
            callback(ResultOK, ref info);
        }

        public static ulong C_SteamRemoteStorage_CreatePublishedFileUpdateRequest(ulong id)
        {
            try
            {
                if (Find(Load(), id) == null)
                {
                    return ulong.MaxValue;
                }
            }
            catch (Exception)
            {
                return ulong.MaxValue;
            }
            ulong handle = nextUpdateHandle++;
            Update update = new Update();
            update.Id = id;
            updates[handle] = update;
            return handle;
        }

        public static bool C_SteamRemoteStorage_UpdatePublishedFileTitle(ulong handle, string title)
        {
            Update update;
            if (!updates.TryGetValue(handle, out update))
            {
                return false;
            }
            update.Title = title ?? "";
            return true;
        }

        public static bool C_SteamRemoteStorage_UpdatePublishedFileDescription(ulong handle, string description)
        {
            Update update;
            if (!updates.TryGetValue(handle, out update))
            {
                return false;
            }
            update.Description = description ?? "";
            return true;
        }

        public static bool C_SteamRemoteStorage_UpdatePublishedFilePreviewFile(ulong handle, string preview)
        {
            Update update;
            if (!updates.TryGetValue(handle, out update))
            {
                return false;
            }
            update.Preview = preview;
            return true;
        }

        public static bool C_SteamRemoteStorage_UpdatePublishedFileFile(ulong handle, string file)
        {
            Update update;
            if (!updates.TryGetValue(handle, out update))
            {
                return false;
            }
            update.File = file;
            return true;
        }

        public static bool C_SteamRemoteStorage_UpdatePublishedFileVisibility(
            ulong handle,
            ERemoteStoragePublishedFileVisibility visibility)
        {
            Update update;
            if (!updates.TryGetValue(handle, out update))
            {
                return false;
            }
            update.Visibility = (int)visibility;
            return true;
        }

        public static void C_SteamRemoteStorage_CommitPublishedFileUpdate(
            ulong handle,
            CommitPublishedFileUpdate_Callback callback)
        {
            Update update;
            if (!updates.TryGetValue(handle, out update))
            {
                callback(ResultFail);
                return;
            }
            updates.Remove(handle);
            if ((update.File != null && !IsStored(update.File)) ||
                (update.Preview != null && !IsStored(update.Preview)))
            {
                callback(ResultFileNotFound);
                return;
            }
            try
            {
                List<Item> items = Load();
                Item item = Find(items, update.Id);
                if (item == null)
                {
                    callback(ResultFileNotFound);
                    return;
                }
                item.File = update.File ?? item.File;
                item.Preview = update.Preview ?? item.Preview;
                item.Title = update.Title ?? item.Title;
                item.Description = update.Description ?? item.Description;
                item.Visibility = update.Visibility ?? item.Visibility;
                Save(items);
            }
            catch (Exception)
            {
                callback(ResultFail);
                return;
            }
            callback(ResultOK);
        }

        private static string Folder()
        {
            string folder = Environment.GetEnvironmentVariable("GATEWAYS_STEAM_DIR");
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SteamRemoteStorage");
            }
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static string PathOf(string name)
        {
            return Path.Combine(Folder(), name);
        }

        private static bool IsValidName(string name)
        {
            return !string.IsNullOrEmpty(name)
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
                && name != "." && name != ".."
                && !name.StartsWith(RecordsFileName, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsStored(string name)
        {
            try
            {
                return IsValidName(name) && File.Exists(PathOf(name));
            }
            catch (Exception)
            {
                return false;
            }
        }

        // A stable non-zero handle for a stored file: FNV-1a hash of its name.
        private static ulong HandleOf(string name)
        {
            ulong hash = 14695981039346656037UL;
            foreach (char c in name)
            {
                hash = (hash ^ c) * 1099511628211UL;
            }
            return hash == 0 ? 1 : hash;
        }

        private static Item Find(List<Item> items, ulong id)
        {
            foreach (Item item in items)
            {
                if (item.Id == id)
                {
                    return item;
                }
            }
            return null;
        }

        private static List<Item> Load()
        {
            List<Item> items = new List<Item>();
            string path = PathOf(RecordsFileName);
            if (!File.Exists(path))
            {
                return items;
            }
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    Item item = new Item();
                    item.Id = reader.ReadUInt64();
                    item.File = reader.ReadString();
                    item.Preview = reader.ReadString();
                    item.Title = reader.ReadString();
                    item.Description = reader.ReadString();
                    item.Visibility = reader.ReadInt32();
                    items.Add(item);
                }
            }
            return items;
        }

        private static void Save(List<Item> items)
        {
            string path = PathOf(RecordsFileName);
            string temp = path + ".tmp";
            using (BinaryWriter writer = new BinaryWriter(File.Create(temp)))
            {
                writer.Write(items.Count);
                foreach (Item item in items)
                {
                    writer.Write(item.Id);
                    writer.Write(item.File);
                    writer.Write(item.Preview);
                    writer.Write(item.Title);
                    writer.Write(item.Description);
                    writer.Write(item.Visibility);
                }
            }
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            File.Move(temp, path);
        }
    }
}
