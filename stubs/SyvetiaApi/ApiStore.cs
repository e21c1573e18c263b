// Stand-in for the Syvetia web API: the in-memory store. Loads seed/core.json (users, companies, licences, projects) at start
// and keeps in memory whatever clients send. Every part may keep its own state object here (see State) under Sync.
using System.Security.Cryptography;
using System.Text.Json;

namespace SyvetiaApi
{
    public class SeedUser
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public bool IsSuperUser { get; set; }
        public int PrimaryLicenceId { get; set; }
    }

    public class SeedCompany
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class SeedLicence
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int CompanyId { get; set; }
        public List<int> UserIds { get; set; } = new List<int>();
    }

    public class SeedProject
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int LicenceId { get; set; }
        public bool IsArchived { get; set; }
    }

    public class CoreSeed
    {
        public List<SeedUser> Users { get; set; } = new List<SeedUser>();
        public List<SeedCompany> Companies { get; set; } = new List<SeedCompany>();
        public List<SeedLicence> Licences { get; set; } = new List<SeedLicence>();
        public List<SeedProject> Projects { get; set; } = new List<SeedProject>();
    }

    /// <summary>A tracking call as received: who, which call, what action, which properties.</summary>
    public class TrackingRecord
    {
        public int UserId { get; set; }
        public string Call { get; set; }
        public string ActionName { get; set; }
        public JsonElement? Properties { get; set; }
        public DateTime Received { get; set; }
    }

    public class ApiStore
    {
        private readonly Dictionary<string, object> _states = new Dictionary<string, object>();
        private readonly Dictionary<string, int> _tokens = new Dictionary<string, int>();

        /// <summary>Lock this while reading or changing anything the store holds.</summary>
        public object Sync { get; } = new object();

        public string SeedDirectory { get; }
        public List<SeedUser> Users { get; }
        public List<SeedCompany> Companies { get; }
        public List<SeedLicence> Licences { get; }
        public List<SeedProject> Projects { get; }
        public List<TrackingRecord> Tracking => State("tracking", () => new List<TrackingRecord>());

        public ApiStore(string seedDirectory)
        {
            SeedDirectory = seedDirectory;
            var core = LoadSeed<CoreSeed>("core") ?? new CoreSeed();
            Users = core.Users;
            Companies = core.Companies;
            Licences = core.Licences;
            Projects = core.Projects;
        }

        /// <summary>Reads seed/&lt;name&gt;.json with the API's JSON options; default(T) when the file is absent.</summary>
        public T LoadSeed<T>(string name)
        {
            var path = Path.Combine(SeedDirectory, name + ".json");
            if (!File.Exists(path))
            {
                return default;
            }

            return JsonSerializer.Deserialize<T>(File.ReadAllText(path), Api.Json);
        }

        /// <summary>
        /// The state object a part keeps under this name, created on first use. GET /stand-in/state/{name} shows it read-only.
        /// </summary>
        public T State<T>(string name, Func<T> create)
        {
            lock (Sync)
            {
                if (!_states.TryGetValue(name, out var state))
                {
                    state = create();
                    _states[name] = state;
                }

                return (T)state;
            }
        }

        public object StateOrNull(string name)
        {
            lock (Sync)
            {
                return _states.TryGetValue(name, out var state) ? state : null;
            }
        }

        public SeedUser FindUser(string email, string password)
        {
            return Users.FirstOrDefault(u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase) && u.Password == password);
        }

        public string IssueToken(SeedUser user)
        {
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32)).ToLowerInvariant();
            lock (Sync)
            {
                _tokens[token] = user.Id;
            }

            return token;
        }

        public SeedUser UserForToken(string token)
        {
            lock (Sync)
            {
                return token != null && _tokens.TryGetValue(token, out var userId) ? Users.FirstOrDefault(u => u.Id == userId) : null;
            }
        }

        /// <summary>The licences the user may work in: those held, or every licence for a super user.</summary>
        public List<SeedLicence> LicencesFor(SeedUser user)
        {
            return Licences.Where(l => user.IsSuperUser || l.UserIds.Contains(user.Id)).ToList();
        }

        public SeedCompany CompanyOf(SeedLicence licence)
        {
            return Companies.FirstOrDefault(c => c.Id == licence.CompanyId);
        }

        public List<SeedProject> ProjectsOf(SeedLicence licence, bool includeArchived)
        {
            return Projects.Where(p => p.LicenceId == licence.Id && (includeArchived || !p.IsArchived)).OrderBy(p => p.Id).ToList();
        }

        public SeedProject FindProject(int projectId)
        {
            return Projects.FirstOrDefault(p => p.Id == projectId);
        }
    }
}
