// Stand-in for Microsoft Outlook and its interop assembly (Outlook is a host program that is not on
// this machine). Only the members the project calls are here. A new mail gets its own folder in the
// outbox, <AppData>/Outlook/Outbox/<id>; an attachment is copied into it when added, because the
// callers delete the original right after; Display saves the mail there, prints where, and returns at
// once whether modal or not.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem = 0
    }

    public interface Application
    {
        object CreateItem(OlItemType ItemType);
    }

    public class ApplicationClass : Application
    {
        public object CreateItem(OlItemType ItemType)
        {
            return new MailItemClass();
        }
    }

    public interface _MailItem
    {
        Attachments Attachments { get; }
        void Display(object Modal);
    }

    public interface MailItem : _MailItem
    {
    }

    public class Attachment
    {
        public string DisplayName { get; internal set; }
        public string PathName { get; internal set; }
    }

    public class Attachments
    {
        private readonly string folder;
        internal readonly List<Attachment> items = new List<Attachment>();

        internal Attachments(string folder)
        {
            this.folder = folder;
        }

        public Attachment Add(object Source, object Type, object Position, object DisplayName)
        {
            string source = Source.ToString();
            string copy = Path.Combine(folder, Path.GetFileName(source));
            File.Copy(source, copy, true);
            Attachment attachment = new Attachment { DisplayName = Convert.ToString(DisplayName), PathName = copy };
            items.Add(attachment);
            return attachment;
        }
    }

    internal class MailItemClass : MailItem
    {
        private readonly string folder;

        internal MailItemClass()
        {
            folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "Outlook", "Outbox", DateTime.Now.ToString("yyyyMMdd-HHmmss-") + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Attachments = new Attachments(folder);
        }

        public Attachments Attachments { get; }

        public void Display(object Modal)
        {
            List<string> lines = new List<string> { "Attachments:" };
            foreach (Attachment attachment in Attachments.items)
                lines.Add(Path.GetFileName(attachment.PathName) + "\t" + attachment.DisplayName);
            File.WriteAllLines(Path.Combine(folder, "mail.txt"), lines);
            Console.WriteLine("Outlook stand-in: mail saved to " + folder);
        }
    }
}
