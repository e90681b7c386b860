/*
 * A UDP contract with three members: Create, StartReceiving, and OnReceived, which returns the
 * received content as a string. There is no parameter anywhere in it.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;

#pragma warning disable IDE0060 //Remove unused parameter
namespace garteNex.Interfaces
{
    public interface IUdpTest
    {
        void Create();

        void StartReceiving();

        string OnReceived();
    }
}
