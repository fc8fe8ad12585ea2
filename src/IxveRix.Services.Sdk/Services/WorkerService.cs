using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.DTO;
using IxveRix.Services.Sdk.DTO.DataSync;
using IxveRix.Services.Sdk.Interfaces;

namespace IxveRix.Services.Sdk.Services
{
	/// <summary>
	/// Facade class for the web API service for worker objects.
	/// This is a public- facing interface for external callers, which is
	/// abstracted away from the underlying technical aspects of querying
	/// and posting to the web API.
	/// </summary>
	public sealed class WorkerService : AliveService, IWorkerService
	{
		/// <summary>
		/// Creates a new instance of the <see cref="WorkerService" /> class.
		/// </summary>
		/// <param name="baseUrl"></param>
		public WorkerService(string baseUrl)
			: base(baseUrl)
		{
		}


		/// <summary>
		/// Creates a new instance of the <see cref="WorkerService" /> class.
		/// </summary>
		/// <param name="apiClient"></param>
		public WorkerService(IWebApiClient apiClient)
			: base(apiClient)
		{
		}


		#region IWorkerService Members

		/// <summary>
		/// Gets the worker.
		/// </summary>
		/// <param name="token">The token.</param>
		/// <param name="workerId">The worker id.</param>
		/// <returns></returns>
		public Task<WorkerDto> GetWorkerAsync(string token, Guid workerId)
		{
			// Interpolating a Guid uses its default hyphenated form without braces, e.g.
			// Worker/00000000-0000-0000-0000-000000000000.
			string relativeUri = $"Worker/{workerId}";

			return SendRequestAsync<WorkerDto>(relativeUri, HttpMethod.Get, token);
		}

		/// <summary>
		/// Gets the worker list.
		/// </summary>
		/// <param name="token"></param>
		/// <returns></returns>
		public Task<IReadOnlyCollection<WorkerDto>> GetWorkerListAsync(string token)
		{
			const string relativeUri = "WorkerList";

			// This read is sent as POST with no body, like the other list endpoints below.
			return SendRequestAsync<IReadOnlyCollection<WorkerDto>>(relativeUri, HttpMethod.Post, token);
		}

		/// <summary>
		/// Gets the worker list by company.
		/// </summary>
		/// <param name="token"></param>
		/// <param name="companySiteId"></param>
		/// <returns></returns>
		public Task<IReadOnlyCollection<WorkerDto>> GetWorkerListByCompanyAsync(string token, Guid companySiteId)
		{
			var relativeUri = $"WorkerListForCompany/{companySiteId}";

			// This uses the same route and verb as GetWorkerListForCompanyAsync.
			return SendRequestAsync<IReadOnlyCollection<WorkerDto>>(relativeUri, HttpMethod.Post, token);
		}

		/// <summary>
		/// Creates the worker.
		/// </summary>
		/// <param name="token"></param>
		/// <param name="workerDto"></param>
		/// <returns></returns>
		public Task<Guid> CreateWorkerAsync(string token, WorkerDto workerDto)
		{
			const string relativeUri = "Worker";

			return SendRequestAsync<Guid>(relativeUri, HttpMethod.Post, token, workerDto);
		}

		/// <summary>
		/// Updates the worker.
		/// </summary>
		/// <param name="token"></param>
		/// <param name="workerDto"></param>
		/// <returns></returns>
		public Task UpdateWorkerAsync(string token, WorkerDto workerDto)
		{
			const string relativeUri = "Worker";

			return SendRequestAsync(relativeUri, HttpMethod.Put, token, workerDto);
		}

		/// <summary>
		/// Updates the workers.
		/// </summary>
		/// <param name="token"></param>
		/// <param name="workerDtoList"></param>
		/// <returns></returns>
		public Task PatchWorkerListAsync(string token, IReadOnlyCollection<WorkerDto> workerDtoList)
		{
			const string relativeUri = "Workers";

			// The whole collection goes out in one PUT to the plural route. An empty collection is
			// sent as it is.
			return SendRequestAsync(relativeUri, HttpMethod.Put, token, workerDtoList);
		}

		/// <summary>
		/// Search worker list.
		/// </summary>
		/// <param name="token"></param>
		/// <param name="searchCriteriaDto"></param>
		/// <returns></returns>
		public Task<IReadOnlyCollection<WorkerDto>> SearchWorkerListAsync(
			string token,
			WorkerSearchCriteriaDto searchCriteriaDto)
		{
			// Ensure arrays are not null
			searchCriteriaDto.AndConditions = searchCriteriaDto.AndConditions ?? new WorkerSearchConditionDto[0];
			searchCriteriaDto.OrConditions = searchCriteriaDto.OrConditions ?? new WorkerSearchConditionDto[0];
			searchCriteriaDto.Conditions = searchCriteriaDto.Conditions ?? new WorkerSearchConditionDto[0];

			// The lines above change the caller's criteria object in place, so after this call the
			// caller sees empty arrays where it had null.
			const string relativeUri = "WorkerSearch";

			return SendRequestAsync<IReadOnlyCollection<WorkerDto>>(relativeUri, HttpMethod.Post, token,
				searchCriteriaDto);
		}

		/// <summary>
		/// Retrive worker list using search by worker id and/or employee id.
		/// If both workerIdList and employeeIdList is not specified for this method all objects will be returned.
		/// </summary>
		/// <param name="token"></param>
		/// <param name="workerIdList"></param>
		/// <param name="employeeIdList"></param>
		/// <returns></returns>
		public async Task<IReadOnlyCollection<WorkerDto>> SearchWorkerListAsync(
			string token,
			IEnumerable<Guid> workerIdList = null,
			IEnumerable<string> employeeIdList = null)
		{
			// IN absence of id filter get all iut at once
			if (workerIdList == null && employeeIdList == null)
				return await GetWorkerListAsync(token);

			// This collects the results of both searches in order, with id matches first. The
			// de-duplication by WorkerGuid at the end therefore keeps an id match over an
			// employee-id match for the same worker, and drops entries without a WorkerGuid. A
			// non-null but empty id list does not take the early return. For example, an empty
			// workerIdList with a null employeeIdList makes no request and returns an empty list,
			// not all workers.
			List<WorkerDto> workerDtoList = new List<WorkerDto>();

			// Get workers by WorkerGuid
			var workerByIdCondition = TryBuildSearchConditionById(workerIdList, IxveRixCodes.OperatorCode.OrEqualTo);

			// The condition is null when workerIdList is null or empty, so no id search is sent.
			if (workerByIdCondition != null)
			{
				var workerByIdSearchCriteria = new WorkerSearchCriteriaDto {Conditions = new[] {workerByIdCondition}};
				// This calls the criteria overload, which fills the null AndConditions and
				// OrConditions with empty arrays.
				workerDtoList.AddRange(await SearchWorkerListAsync(token, workerByIdSearchCriteria));
			}

			// Getting Not Created workers by EMPLOYEE_ID excluding already created
			var workerByEmployeeIdCondition =
				new WorkerSearchConditionDto
				{
					FieldName = IxveRixCodes.WorkerFields.EmployeeId,
					OperatorCode = IxveRixCodes.OperatorCode.OrEqualTo,
					Values = employeeIdList?.Except(workerDtoList.Select(x => x.Identifier))
						.Where(x => !string.IsNullOrWhiteSpace(x))
						.Distinct()
						.ToArray()
				};

			// Values is null when employeeIdList is null. It is empty when every employee id was
			// blank or already matched the Identifier of a worker found by id. For example, ["A",
			// "A", " ", "B"] with a fetched worker whose Identifier is "B" leaves ["A"]: Except
			// removes "B" and duplicates, and Where removes the blank.
			if ((workerByEmployeeIdCondition.Values?.Length ?? 0) > 0)
			{
				// IMPORTANT!!! EMPLOYEE_ID could be duplicated on the server side
				// so for not created worker we're getting only first.

				// Define criteria for search workers without worker id
				var workerByEmployeeIdExcludeIdsCondition = TryBuildSearchConditionById(
					workerDtoList.Select(x => x.WorkerGuid.Value),
					IxveRixCodes.OperatorCode.AndNotEqualTo);

				// The exclusion condition lists the WorkerGuids already fetched with
				// AndNotEqualTo. It is left out when nothing was fetched by id, because
				// TryBuildSearchConditionById returns null for an empty sequence.
				var searchConditionList = workerByEmployeeIdExcludeIdsCondition == null
					? new[] {workerByEmployeeIdCondition}
					: new[] {workerByEmployeeIdCondition, workerByEmployeeIdExcludeIdsCondition};

				// Both conditions go in Conditions, and each carries its own operator code.
				var workerByEmployeeCriteria = new WorkerSearchCriteriaDto {Conditions = searchConditionList};

				// Get results from the server
				workerDtoList.AddRange(await SearchWorkerListAsync(token, workerByEmployeeCriteria));
			}

			// Merge in memory
			return workerDtoList.Where(x => x.WorkerGuid.HasValue).GroupBy(x => x.WorkerGuid).Select(g => g.First())
				.ToList();
		}

		

		/// <summary>
		/// This returns null for a null or empty sequence, so callers can skip the request.
		/// Otherwise it returns one condition on the Id field holding every id as a string, with
		/// the operator given. The same builder serves the include search (OrEqualTo) and the
		/// exclude search (AndNotEqualTo).
		/// </summary>
		private WorkerSearchConditionDto TryBuildSearchConditionById(
			IEnumerable<Guid> workerIdList,
			string operatorCode)
		{
			// No id's => No conditions
			if (workerIdList == null)
				return null;

			// Ids are not de-duplicated here; duplicates are sent as given.
			var condition = new WorkerSearchConditionDto
			{
				FieldName = IxveRixCodes.WorkerFields.Id,
				OperatorCode = operatorCode,
				Values = workerIdList.Select(x => x.ToString()).ToArray()
			};

			// No existing id's => no condition
			if (condition.Values.Length == 0)
				return null;

			return condition;
		}

		/// <summary>
		/// Gets the service description.
		/// </summary>
		/// <param name="token"></param>
		/// <returns></returns>
		public Task<ServiceDescriptionDto> GetDescriptionAsync(string token)
		{
			// This is sent as GET and returns the service's own description.
			const string relativeUri = "whoami";

			return SendRequestAsync<ServiceDescriptionDto>(relativeUri, HttpMethod.Get, token);
		}

		/// <summary>
		/// Gets the worker list for company.
		/// </summary>
		/// <param name="token"></param>
		/// <param name="companyGuid"></param>
		/// <returns></returns>
		public Task<IReadOnlyCollection<WorkerDto>> GetWorkerListForCompanyAsync(string token, Guid companyGuid)
		{
			string relativeUri = $"WorkerListForCompany/{companyGuid}";

			return SendRequestAsync<IReadOnlyCollection<WorkerDto>>(relativeUri, HttpMethod.Post, token);
		}

		/// <summary>
		/// Delete the worker for the specified worker id.
		/// </summary>
		/// <param name="token">The token.</param>
		/// <param name="workerId">The worker id.</param>
		/// <returns></returns>
		public Task DeleteWorkerAsync(string token, Guid workerId)
		{
			string relativeUri = $"Worker/{workerId}";

			return SendRequestAsync(relativeUri, HttpMethod.Delete, token);
		}

		/// <summary>
		/// Delete the worker for the specified worker id.
		/// </summary>
		/// <param name="token">The token.</param>
		/// <param name="workerIdList">The worker id list.</param>
		/// <returns></returns>
		public async Task DeleteWorkerListAsync(string token, IReadOnlyCollection<Guid> workerIdList)
		{
			// A null list makes the ConcurrentQueue constructor throw ArgumentNullException. With
			// an empty list, Range(0, 0) starts no loops and the method completes without a
			// request.
			var queue = new ConcurrentQueue<Guid>(workerIdList);
			var exceptionList = new List<Exception>();

			// At most 20 loops drain the shared queue concurrently. For example, 5 ids start 5
			// loops, and 100 ids start 20 loops that each keep dequeuing until the queue is empty.
			// A failed delete does not stop its loop, so every id is attempted.
			await Task.WhenAll(Enumerable.Range(0, Math.Min(20, workerIdList.Count)).Select(async _ =>
			{
				while (queue.TryDequeue(out var id))
				{
					try
					{
						await DeleteWorkerAsync(token, id);
					}
					catch (Exception ex)
					{
						// Several loops may record failures at the same moment, and List is not
						// thread-safe, so adds are serialized.
						lock (exceptionList)
						{
							exceptionList.Add(ex);
						}
					}
				}
			}));

			// One failure is rethrown as its own exception, and two or more are wrapped in an
			// AggregateException. Callers must handle both shapes.
			if (exceptionList.Count == 1) throw exceptionList[0];

			if (exceptionList.Count > 1) throw new AggregateException(exceptionList);
		}

		/// <summary>
		/// Gets the employment status list.
		/// </summary>
		/// <param name="token"></param>
		/// <returns></returns>
		public Task<IReadOnlyCollection<EmploymentStatusDto>> GetEmploymentStatusListAsync(string token)
		{
			const string relativeUri = "EmploymentStatusTypeList";

			return SendRequestAsync<IReadOnlyCollection<EmploymentStatusDto>>(relativeUri, HttpMethod.Post, token);
		}

		/// <summary>
		/// Gets the list of worker functions for a given worker functio type id.
		/// 
		/// </summary>
		/// <param name="token"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public Task<IReadOnlyCollection<WorkerFunctionDto>> GetWorkerFunctionsForTypeAsync(string token, Guid id)
		{
			string relativeUri = $"WorkerFunctionsForType/{id}";

			return SendRequestAsync<IReadOnlyCollection<WorkerFunctionDto>>(relativeUri, HttpMethod.Post, token);
		}

		/// <summary>
		/// Add a worker function
		/// </summary>
		/// <param name="token"></param>
		/// <param name="workerFunctionDto"></param>
		/// <returns></returns>
		public Task<int> AddWorkerFunctionAsync(string token, WorkerFunctionDto workerFunctionDto)
		{
			const string relativeUri = "WorkerFunction";

			return SendRequestAsync<int>(relativeUri, HttpMethod.Post, token, workerFunctionDto);
		}

		/// <summary>
		/// Update Worker functions for a given worker function type
		/// </summary>
		/// <param name="token"></param>
		/// <param name="workerFunctionUpdateDto"></param>
		/// <returns></returns>
		public Task<bool> UpdateWorkerFunctionsForTypeAsync(string token, WorkerFunctionUpdateDto workerFunctionUpdateDto)
		{
			const string relativeUri = "UpdateWorkerFunctionsForType";

			return SendRequestAsync<bool>(relativeUri, HttpMethod.Post, token, workerFunctionUpdateDto);
		}

		/// <summary>
		/// Deletes the worker function.
		/// </summary>
		/// <param name="token"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public Task<bool> DeleteWorkerFunctionAsync(string token, int id)
		{
			// Worker functions are addressed by int id, while worker function types use Guid ids.
			string relativeUri = $"WorkerFunction/{id}";

			return SendRequestAsync<bool>(relativeUri, HttpMethod.Delete, token);
		}

		/// <summary>
		/// Returns the worker function listing
		/// </summary>
		/// <param name="token"></param>
		/// <returns></returns>
		public Task<IReadOnlyCollection<WorkerFunctionTypeDto>> GetWorkerFunctionTypeListAsync(
			string token)
		{
			const string relativeUri = "WorkerFunctionTypeList";

			return SendRequestAsync<IReadOnlyCollection<WorkerFunctionTypeDto>>(relativeUri, HttpMethod.Post, token);
		}

		/// <summary>
		/// Returns the worker function listing
		/// </summary>
		/// <param name="token"></param>
		/// <param name="companyId"></param>
		/// <returns></returns>
		public Task<IReadOnlyCollection<WorkerFunctionTypeDto>> GetWorkerFunctionTypeListAsync(
			string token,
			Guid companyId)
		{
			var relativeUri = $"WorkerFunctionTypeList/{companyId}";

			return SendRequestAsync<IReadOnlyCollection<WorkerFunctionTypeDto>>(relativeUri, HttpMethod.Post, token);
		}

		/// <summary>
		/// Gets the worker function.
		/// </summary>
		/// <param name="token"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public Task<WorkerFunctionTypeDto> GetWorkerFunctionTypeAsync(string token, Guid id)
		{
			var relativeUri = $"WorkerFunctionType/{id}";

			return SendRequestAsync<WorkerFunctionTypeDto>(relativeUri, HttpMethod.Get, token);
		}

		/// <summary>
		/// Create a worker function type.
		/// </summary>
		/// <param name="token"></param>
		/// <param name="workerFunctionTypeDto"></param>
		/// <returns></returns>
		public Task<Guid> CreateWorkerFunctionTypeAsync(
			string token,
			WorkerFunctionTypeDto workerFunctionTypeDto)
		{
			const string relativeUri = "WorkerFunctionType";

			return SendRequestAsync<Guid>(relativeUri, HttpMethod.Post, token, workerFunctionTypeDto);
		}


		/// <summary>
		/// Updates the worker function.
		/// </summary>
		/// <param name="token"></param>
		/// <param name="workerFunctionTypeDto"></param>
		/// <returns></returns>
		public Task<bool> UpdateWorkerFunctionTypeAsync(string token, WorkerFunctionTypeDto workerFunctionTypeDto)
		{
			const string relativeUri = "WorkerFunctionType";

			return SendRequestAsync<bool>(relativeUri, HttpMethod.Put, token, workerFunctionTypeDto);
		}

		/// <summary>
		/// Deletes the worker function.
		/// </summary>
		/// <param name="token"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public Task<bool> DeleteWorkerFunctionTypeAsync(string token, Guid id)
		{
			string relativeUri = $"WorkerFunctionType/{id}";

			return SendRequestAsync<bool>(relativeUri, HttpMethod.Delete, token);
		}


		/// <summary>
		/// Gets the worker changed list.
		/// </summary>
		/// <param name="token"></param>
		/// <param name="lastSyncDateTicks"></param>
		/// <returns></returns>
		public Task<WorkerChangedListDto> GetWorkerChangedList(string token, long lastSyncDateTicks)
		{
			// The tick count is written into the path as a plain decimal number.
			string relativeUri = $"WorkerChangedList/{lastSyncDateTicks}";

			return SendRequestAsync<WorkerChangedListDto>(relativeUri, HttpMethod.Get, token);
		}

		/// <summary>
		/// Retrieves the list ofs connect workers for company.
		/// </summary>
		/// <param name="token"></param>
		/// <param name="companyId"></param>
		/// <returns></returns>
		public Task<IEnumerable<ConnectedWorkerDto>> GetConnectedWorkerListForCompanyAsync(string token,
			Guid companyId)
		{
			string relativeUri = $"ConnectedWorkerListForCompany/{companyId}";

			return SendRequestAsync<IEnumerable<ConnectedWorkerDto>>(relativeUri, HttpMethod.Post, token);
		}

		/// <summary>
		/// Gets the connected worker
		/// </summary>
		/// <param name="token"></param>
		/// <param name="workerId"></param>
		/// <returns></returns>
		public Task<ConnectedWorkerDto> GetConnectedWorkerAsync(string token, Guid workerId)
		{
			string relativeUri = $"ConnectedWorker/{workerId}";

			return SendRequestAsync<ConnectedWorkerDto>(relativeUri, HttpMethod.Get, token);
		}

		/// <summary>
		/// Gets the connected worker information.
		/// </summary>
		/// <param name="token">The token.</param>
		/// <param name="workerId">The worker identifier.</param>
		/// <returns></returns>
		public Task<ConnectedWorkerDto> GetConnectedWorkerByIdAsync(string token, int workerId)
		{
			// This shares the ConnectedWorker route with the Guid overload. Only the format of the
			// id segment differs.
			string relativeUri = $"ConnectedWorker/{workerId}";

			return SendRequestAsync<ConnectedWorkerDto>(relativeUri, HttpMethod.Get, token);
		}


		/// <summary>
		/// Updates the worker's connection state.
		/// </summary>
		/// <param name="token">The token.</param>
		/// <param name="workerId">The worker identifier.</param>
		/// <param name="fusionConnectData">The fusion connect data.</param>
		/// <returns></returns>
		public Task<bool> UpdateWorkerConnectionAsync(string token, Guid workerId,
			FusionConnectDataDto fusionConnectData)
		{
			string relativeUri = $"WorkerConnection/{workerId}";

			return SendRequestAsync<bool>(relativeUri, HttpMethod.Put, token, fusionConnectData);
		}

		/// <summary>
		/// Updates the worker's custodies.
		/// </summary>
		/// <param name="token">The token.</param>
		/// <param name="workerId">The worker identifier.</param>
		/// <param name="custodyEquipment">The custody equipment.</param>
		/// <returns></returns>
		public Task<bool> UpdateWorkerEquipmentInCustodyAsync(string token, Guid workerId,
			IEnumerable<CustodyEquipmentDto> custodyEquipment)
		{
			string relativeUri = $"WorkerEquipmentInCustody/{workerId}";

			return SendRequestAsync<bool>(relativeUri, HttpMethod.Put, token, custodyEquipment);
		}

		/// <summary>
		/// Updates the worker equipment custody list.
		/// </summary>
		/// <param name="token">The token.</param>
		/// <param name="custodyEquipmentList">The custody equipment list.</param>
		/// <returns></returns>
		public Task<bool> UpdateEquipmentCustodyListAsync(string token,
			List<WorkerEquipmentCustodyDto> custodyEquipmentList)
		{
			const string relativeUri = "EquipmentInCustodyList";

			return SendRequestAsync<bool>(relativeUri, HttpMethod.Put, token, custodyEquipmentList);
		}

		#endregion
	}
}
