// Stand-in for the LK program's API service: what its core objects stand for, held in memory.
using System;
using System.Collections.Generic;

using Telmelia.Lk.Api.Service.DC;
using Telmelia.Lk.Api.Service.Internal.Infos;

namespace Telmelia.Lk.Api.Stubs.LkService
{
    /// <summary>Anything a core object can stand for; each holds its own documents.</summary>
    public class Item
    {
        public readonly List<StoredDocument> Documents = new List<StoredDocument>();
    }

    public class LoginItem : Item
    {
        public string User;
        public int UserId;
        public readonly List<ProjectItem> Recent = new List<ProjectItem>();
    }

    public class RuntimeItem : Item
    {
    }

    public class CenterItem : Item
    {
        public ProjectType Type;
        public string Path;
    }

    public class ProjectItem : Item
    {
        public ProjectType Type;
        public ProjectInfoInternal Info;
        public readonly List<ElevationItem> Elevations = new List<ElevationItem>();
    }

    public class ElevationItem : Item
    {
        public ElevationInfoInternal Info;
        public readonly List<ElevationInstanceInfoInternal> Instances = new List<ElevationInstanceInfoInternal>();
    }

    public class InstanceItem : Item
    {
        public ElevationInstanceInfoInternal Info;
    }

    public class ContainerItem : Item
    {
        public Item Owner;
    }

    public class StoredDocument : Item
    {
        public DocumentInfoInternal Info;
        public byte[] Content;
    }

    /// <summary>A registered core object: what it stands for, the object it was opened on and its login.</summary>
    public class CoreObjectNode
    {
        public Guid Parent;
        public Item Target;
        public LoginItem Login;
    }

    /// <summary>A refused call; its message becomes the answer's ErrorMessage.</summary>
    public class RefusedException : Exception
    {
        public RefusedException(string message) : base(message)
        {
        }
    }
}
