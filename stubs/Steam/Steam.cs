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
        public delegate void FileShare_Callback(uint result, ulong filehandle);
        public delegate void PublishWorkshopFile_Callback(uint result, ulong publishedfileid);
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

        // the items as an update request will leave them, by request handle
        private static readonly Dictionary<ulong, Item> updates = new Dictionary<ulong, Item>();
        private static ulong nextUpdateHandle = 1;

        public static bool C_SteamRemoteStorage_FileWrite(string name, byte[] data, int size)
        {
            try
            {
                using (FileStream stream = new FileStream(PathOf(name), FileMode.Create, FileAccess.Write))
                {
                    stream.Write(data, 0, size);
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        public static void C_SteamRemoteStorage_FileShare(string name, FileShare_Callback callback)
        {
            if (!File.Exists(PathOf(name)))
            {
                callback(ResultFileNotFound, 0);
                return;
            }
            // Nothing is uploaded and the handle comes from the name's hash, while Steam uploads
            // the file and returns a handle it assigns.
            callback(ResultOK, (ulong)name.GetHashCode() + 1);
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
            // appid is ignored here, while Steam publishes the item under that app.
            if (!File.Exists(PathOf(file)) || !File.Exists(PathOf(preview)))
            {
                callback(ResultFileNotFound, 0);
                return;
            }
            List<Item> items = Load();
            Item item = new Item();
            foreach (Item existing in items)
            {
                item.Id = Math.Max(item.Id, existing.Id);
            }
            // IDs are the largest stored ID plus one, where Steam assigns its own.
            item.Id++;
            item.File = file;
            item.Preview = preview;
            item.Title = title;
            item.Description = description;
            item.Visibility = (int)visibility;
            items.Add(item);
            Save(items);
            callback(ResultOK, item.Id);
        }

        public static unsafe void C_SteamRemoteStorage_EnumerateUserPublishedFiles(
            int start,
            EnumerateUserPublishedFiles_Callback callback)
        {
            FileList list = new FileList();
            List<Item> items = Load();
            list.m_nTotalResultCount = items.Count;
            for (int i = start; i < items.Count && list.m_nResultsReturned < 50; i++)
            {
                list.m_rgPublishedFileId[list.m_nResultsReturned++] = items[i].Id;
            }
            callback(ResultOK, ref list);
        }

        public static void C_SteamRemoteStorage_GetPublishedFileDetails(
            ulong id,
            GetPublishedFileDetails_Callback callback)
        {
            FileInfo info = new FileInfo();
            Item item = Load().Find(i => i.Id == id);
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
            Item item = Load().Find(i => i.Id == id);
            if (item == null)
            {
                return ulong.MaxValue;
            }
            updates[nextUpdateHandle] = item;
            return nextUpdateHandle++;
        }

        public static bool C_SteamRemoteStorage_UpdatePublishedFileTitle(ulong handle, string title)
        {
            return Change(handle, item => item.Title = title);
        }

        public static bool C_SteamRemoteStorage_UpdatePublishedFileDescription(ulong handle, string description)
        {
            return Change(handle, item => item.Description = description);
        }

        public static bool C_SteamRemoteStorage_UpdatePublishedFilePreviewFile(ulong handle, string preview)
        {
            return Change(handle, item => item.Preview = preview);
        }

        public static bool C_SteamRemoteStorage_UpdatePublishedFileFile(ulong handle, string file)
        {
            return Change(handle, item => item.File = file);
        }

        public static bool C_SteamRemoteStorage_UpdatePublishedFileVisibility(
            ulong handle,
            ERemoteStoragePublishedFileVisibility visibility)
        {
            return Change(handle, item => item.Visibility = (int)visibility);
        }

        public static void C_SteamRemoteStorage_CommitPublishedFileUpdate(
            ulong handle,
            CommitPublishedFileUpdate_Callback callback)
        {
            Item update;
            if (!updates.TryGetValue(handle, out update))
            {
                callback(ResultFail);
                return;
            }
            updates.Remove(handle);
            if (!File.Exists(PathOf(update.File)) || !File.Exists(PathOf(update.Preview)))
            {
                callback(ResultFileNotFound);
                return;
            }
            List<Item> items = Load();
            int index = items.FindIndex(i => i.Id == update.Id);
            if (index == -1)
            {
                callback(ResultFileNotFound);
                return;
            }
            items[index] = update;
            Save(items);
            callback(ResultOK);
        }

        private static bool Change(ulong handle, Action<Item> change)
        {
            Item update;
            if (!updates.TryGetValue(handle, out update))
            {
                return false;
            }
            change(update);
            return true;
        }

        private static string PathOf(string name)
        {
            string folder = Environment.GetEnvironmentVariable("GATEWAYS_STEAM_DIR");
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SteamRemoteStorage");
            }
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, name);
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
            using (BinaryWriter writer = new BinaryWriter(File.Create(PathOf(RecordsFileName))))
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
        }
    }
}
