/*
 * Holds the settings of a registered client application; every property is virtual, so a derived
 * type can override any of them.
 */
namespace TELTATRO.CloudApiKit.Domain.Auth
{
    public class Client
    {
        public virtual string Id { get; set; }

        public virtual string Secret { get; set; }

        public virtual string Name { get; set; }

        public virtual ApplicationTypes ApplicationType { get; set; }

        public virtual bool Active { get; set; }

        public virtual int RefreshTokenLifeTime { get; set; }

        public virtual string AllowedOrigin { get; set; }
    }
}
