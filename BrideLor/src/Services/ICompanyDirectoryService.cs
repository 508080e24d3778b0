using Refit;
using BrideLor.Models;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace BrideLor.Services
{
    /// <summary>
    /// GetCompanyDirectoryConfiguration takes the company id as a string while the other calls take
    /// an int, so convert it before calling. The two getcompanydirectory methods hit the same
    /// endpoint; use the IObservable for subscriptions or the Task for one awaited page. searchTerm
    /// is inserted into the path, so Refit URL-escapes it rather than sending it as a query value.
    /// </summary>
    public interface ICompanyDirectoryService
    {
        /// <summary>
        /// Gets the company directory configuration to see if the company is using the new model for company directory
        /// </summary>
        /// <param name="companyId">The client id of the client using the company directory</param>
        /// <returns></returns>
        [Get("/mobilehrservice/api/v1/company/{companyId}/getdirectoryconfiguration?action=6")]
        IObservable<DirectoryConfiguration> GetCompanyDirectoryConfiguration(string companyId);

        /// <summary>
        /// Gets the employee profile based on the employee ID
        /// </summary>
        /// <param name="employeeId">Employee's unique ID in string format</param>
        /// <returns></returns>
        [Get("/mobilehrservice/api/v1/employees/{employeeId}")]
        IObservable<DirectoryEmployeeProfileModel> GetEmployeeProfile(string employeeId);

        /// <summary>
        /// Gets a list of employees in a company
        /// </summary>
        /// <param name="companyId">CompanyId of the employee</param>
        /// <param name="pageNumber">Number of the page</param>
        /// <returns></returns>
        [Get("/mobilehrservice/api/v1/company/{companyId}/employees/getcompanydirectory?pageNumber={pageNumber}")]
        IObservable<DirectoryModel> GetCompanyDirectoryObservable(int companyId, int pageNumber);

        /// <summary>
        /// Gets a list of employees in a company
        /// </summary>
        /// <param name="companyId">CompanyId of the employee</param>
        /// <param name="pageNumber">Number of the page</param>
        /// <returns></returns>
        [Get("/mobilehrservice/api/v1/company/{companyId}/employees/getcompanydirectory?pageNumber={pageNumber}")]
        Task<DirectoryModel> GetCompanyDirectoryTask(int companyId, int pageNumber);
        
        /// <summary>
        /// Searches the company directory for a certain employee
        /// </summary>
        /// <param name="companyId">Employee Company Id</param>
        /// <param name="searchTerm">The phrase sorted for</param>
        /// <returns></returns>
        [Get("/mobilehrservice/api/v1/company/{companyId}/search/{searchTerm}")]
        Task<List<DirectorySearchResultModel>> SearchEmployeeDirectory(int companyId, string searchTerm);
    }
}
