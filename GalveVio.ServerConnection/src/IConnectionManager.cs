/*
 * Contract for fetching a typed result addressed by an operation string.
 */
using System.Threading.Tasks;

namespace GalveVio.ServerConnection.Managers
{
    public interface IConnectionManager
    {
        Task<T> Get<T>(string operation);
    }
}
