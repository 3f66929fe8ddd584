/*
 * Supplies the fixtures shared by the test classes: fresh temporary folders, a fixed sample
 * project, reflection access to designer fields and a timer that closes modal forms. The assembly
 * attribute turns off parallel test runs, because the tests share static managers, factories and
 * one service thread.
 */
using System;
using System.IO;
using System.Windows.Forms;
using LORDATIA.Shared.Model;
using Attribute = LORDATIA.Shared.Model.Attribute;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace LORDATIA.Tests
{
    /// <summary>
    /// Sample projects and folders shared by the tests.
    /// </summary>
    public static class TestHelper
    {
        public static string NewDirectory()
        {
            // The GUID in N format (32 hex digits, no dashes) keeps folder names unique, so one
            // test's Dispose never deletes another test's files.
            string dir = Path.Combine(Path.GetTempPath(), "lordatia-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Packages "blog" (Post, Author, Tag) and "shop" (Order).
        /// </summary>
        public static Project SampleProject()
        {
            // Post's AuthorId refers to Author by ForeignKey, its Tags list refers to Tag with an
            // array type, and Order is the only entity in shop; the persistence and UpdateEntity
            // tests assert against exactly these values.
            var project = new Project { Name = "sample", TemplateVersion = "1.0" };
            var blog = new Package { Name = "blog" };
            var post = new Entity { Name = "Post", PackageName = "blog.content", Table = "posts", View = "getPosts", DefaultConnection = "MariaDB" };
            post.Attributes.Add(new Attribute { Name = "Id", DbName = "id", Key = true, Addable = false, Updatable = false, FieldType = EFieldType.TYPE_INTEGER, Nullable = ENullableType.No });
            post.Attributes.Add(new Attribute { Name = "Title", DbName = "title", FieldType = EFieldType.TYPE_STRING, Nullable = ENullableType.CheckEmpty, MaxValue = 255 });
            post.Attributes.Add(new Attribute { Name = "AuthorId", DbName = "author", ForeignKey = "Author", FieldType = EFieldType.TYPE_INTEGER, Nullable = ENullableType.No });
            post.Search.Add(new Attribute { Name = "Title", DbName = "title", FieldType = EFieldType.TYPE_STRING, SearchType = ESearchType.SEARCHTYPE_LIKE });
            post.Lists.Add(new Attribute { Name = "Tags", DbName = "tags", ForeignKey = "Tag", FieldType = EFieldType.TYPE_ARRAY });
            post.Flags.Add(EFlag.CanPages);
            post.Flags.Add(EFlag.CanCache);
            var author = new Entity { Name = "Author", PackageName = "blog.content", Table = "authors", View = "getAuthors" };
            author.Attributes.Add(new Attribute { Name = "Id", DbName = "id", Key = true, FieldType = EFieldType.TYPE_INTEGER });
            author.Attributes.Add(new Attribute { Name = "title", DbName = "title", FieldType = EFieldType.TYPE_STRING });
            var tag = new Entity { Name = "Tag", PackageName = "blog.content", Table = "tags", View = "getTags" };
            tag.Attributes.Add(new Attribute { Name = "Id", DbName = "id", Key = true, FieldType = EFieldType.TYPE_INTEGER });
            foreach (var e in new[] { post, author, tag })
            {
                // The back-references are set by hand so that each entity points at its package,
                // as loading restores them.
                e.Package = blog;
                blog.Entities.Add(e);
            }
            var shop = new Package { Name = "shop" };
            var order = new Entity { Name = "Order", PackageName = "shop.sales", Table = "orders", View = "getOrders", Package = shop };
            order.Attributes.Add(new Attribute { Name = "Id", DbName = "id", Key = true, FieldType = EFieldType.TYPE_INTEGER });
            shop.Entities.Add(order);
            project.Packages.Add(blog);
            project.Packages.Add(shop);
            return project;
        }

        /// <summary>
        /// A designer field of a control or form, as the user sees it.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            // Reads a private instance field by its designer name; a wrong name makes GetField
            // return null, and the call then throws NullReferenceException, while a wrong type
            // throws InvalidCastException.
            return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Runs the action with a timer that closes each message box it opens, as a user would.
        /// </summary>
        public static T AnsweringMessageBoxes<T>(Func<T> action)
        {
            // A Windows Forms timer ticks through the message loop that a modal form runs, so the
            // handler can close that form while action is still blocked.
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    // Only the first modal form is closed per tick, so a further one is closed on
                    // a later tick 200 ms on.
                    foreach (Form form in Application.OpenForms)
                        if (form.Modal)
                        {
                            form.Close();
                            break;
                        }
                };
                timer.Start();
                // The timer is disposed once action returns, so it stops closing forms after the
                // call.
                return action();
            }
        }
    }
}
