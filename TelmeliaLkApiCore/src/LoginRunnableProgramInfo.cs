/*
 * Wraps a login program record in read-only properties: the constructor stores the record in the
 * base InfoInternal slot, and a private accessor casts it back so that Name, Id and Category read
 * straight through to it.
 */
using Telmelia.Lk.Api.Service.DC;
using Telmelia.Lk.Api.Service.Internal.Infos;

namespace Telmelia.Lk.Api.Core
{
    public class LoginRunnableProgramInfo : CoreInfo
    {
        public LoginRunnableProgramInfo(LoginRunnableProgramInfoInternal info)
        {
            base.InfoInternal = info;
        }

        private LoginRunnableProgramInfoInternal InfoInternal
        {
            get { return (LoginRunnableProgramInfoInternal) base.InfoInternal; }
        }

        #region Name (string)

        public string Name
        {
            get { return InfoInternal.Name; }
        }

        #endregion

        #region Id (int)

        public int Id
        {
            // Id is taken from the record's Typ field.
            get { return InfoInternal.Typ; }
        }

        #endregion

        #region Category (LoginProgramCategoryType)

        public LoginProgramCategoryType Category
        {
            get { return InfoInternal.Category; }
        }

        #endregion

    }
}
