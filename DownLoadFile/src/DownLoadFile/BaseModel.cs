/*
 * Abstract base giving derived model types an overridable long id.
 */
namespace DownLoadFile
{
    public abstract class BaseModel
    {
        protected long _id;

        public virtual long id
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}
