/*
 * Checks that documents hung off a project or a login are created from streams, read back, listed
 * and deleted, either directly or through the Delete basic operation. The project is reopened
 * between the two halves of the first test, so the second half sees what the service kept rather
 * than anything held by the first project object.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using Telmelia.Lk.Api.Core;
using Telmelia.Lk.Api.Service.DC;
using Xunit;

namespace Telmelia.Lk.Api.Tests
{
#pragma warning disable 618
    [Collection("StandIn")]
    public class DocumentTests : StandInTests
    {
        [Fact]
        public void Documents_AreCreatedReadAndDeleted()
        {
            using var login = Login();
            using var root = Root(login);
            var projectInfo = root.CreateLkProject(NewName());
            DocumentInfo kept;
            using (var project = root.GetProject(projectInfo))
            using (var documents = project.Documents)
            {
                // Two documents are made so that after one is deleted exactly one remains, which
                // Single below relies on.
                var first = documents.CreateDocument("Offer", "pdf", DocumentType.Pdf, new MemoryStream(Encoding.UTF8.GetBytes("first")));
                kept = documents.CreateDocument("Plan", "pdf", DocumentType.Pdf, new MemoryStream(Encoding.UTF8.GetBytes("second")));
                // Delete is picked from the operations the service lists for this document, and
                // running it with an empty argument dictionary returns null.
                var delete = documents.GetBasicOperations(first).Single(o => o.Mode == BasicOperationMode.Delete);
                Assert.Null(documents.ExecuteBasicOperation(first, delete, new Dictionary<string, object>()));
            }

            using (var project = root.GetProject(projectInfo))
            using (var documents = project.Documents)
            {
                // Single throws if the reopened project lists anything but the one kept document,
                // so this also proves the delete reached the service.
                var info = documents.Infos.Single();
                using (var document = documents.GetDocument(info))
                {
                    var content = new MemoryStream();
                    document.GetContent(content);
                    Assert.Equal("second", Encoding.UTF8.GetString(content.ToArray()));
                }

                // The surviving document keeps the guid it was given at creation.
                Assert.Equal(kept.LkDocumentGuid, info.LkDocumentGuid);
                // DeleteDocument removes it directly, with no basic operation, and the list is
                // then empty.
                documents.DeleteDocument(info);
                Assert.Empty(documents.Infos);
            }
        }

        [Fact]
        public void CreateDocument_CopiesAStreamThatIsNoMemoryStream()
        {
            using var login = Login();
            // Documents can belong to the login itself, with no project opened.
            using var documents = login.Documents;

            // A BufferedStream is not a MemoryStream, so this checks that content from such a
            // stream still arrives in full.
            var info = documents.CreateDocument("Note", "txt", DocumentType.Pdf, new BufferedStream(new MemoryStream(Encoding.UTF8.GetBytes("buffered"))));
            using var document = documents.GetDocument(info);
            var content = new MemoryStream();
            document.GetContent(content);

            Assert.Equal("buffered", Encoding.UTF8.GetString(content.ToArray()));
        }

        [Fact]
        public void GetBasicOperations_OffersOnlyDeleteForDocuments()
        {
            using var login = Login();
            using var documents = login.Documents;
            // An empty stream is enough here, since only the operations matter.
            var info = documents.CreateDocument("Note", "txt", DocumentType.Pdf, new MemoryStream());

            var operations = documents.GetBasicOperations(info);

            // Copy is listed but not allowed, and executing it anyway throws
            // InvalidOperationException; Delete is the only allowed operation.
            Assert.Equal(new[] { BasicOperationMode.Delete }, operations.Where(o => o.IsAllowed).Select(o => o.Mode));
            Assert.Throws<System.InvalidOperationException>(() =>
                documents.ExecuteBasicOperation(info, operations.Single(o => o.Mode == BasicOperationMode.Copy), new Dictionary<string, object>()));
        }
    }
#pragma warning restore 618
}
