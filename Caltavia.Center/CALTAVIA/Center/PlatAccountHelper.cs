/*
 * Checks whether an MT4 account can log in on any of a set of broker servers, and refreshes cached
 * server delay records. TestLoginAccountAsync sorts the servers by measured delay and tries
 * QcOpHelper.LoginValidate on each through TryAtLeastOne_Easy. It returns a per-server success
 * list plus the first connected QuoteClientReal with its balance and equity. ExServerDelayAttach
 * groups cached server details by the name Serv_extract_serv_mean gives and copies groups that
 * already have a delay into the caller's list. The remaining groups are re-tested in parallel:
 * each server either reuses a live cached client or has its time updated and its cache entry set
 * with the new client.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CALTAVIA.Buffer.Cache;
using CALTAVIA.Common;
using CALTAVIA.Common.Core;
using CALTAVIA.Entity;
using CALTAVIA.Entity.DbModel;
using CALTAVIA.Infrastructure.Core;
using TradingAPI.MT4Server;

namespace CALTAVIA.Center
{
	public class PlatAccountHelper
	{
		#region Test Connect

		/// <summary>
		/// The Result code is ServerConfigEmpty with no data for an empty list, All_Failed when no
		/// attempt yields a client, and Success otherwise, with balance and equity cast to decimal;
		/// be_success_list holds one (server name, flag) pair per success or failure callback.
		/// </summary>
		public static async Task<Result<(bool isOK, decimal balance, decimal equity, List<(string serverName, bool be_success)> be_success_list, string desc, QuoteClientReal? qc)>> TestLoginAccountAsync(
			int account,
			string password,
			List<CALTAVIA.Entity.ServerDetail> serverDetailList,
			int limitLoginServerCount,
			Action<(int sIndex, int serverCount)>? loopStart,
			bool useManualThread)
		{
			// Task.Run moves the blocking per-server logins to the thread pool, so the awaiting
			// caller's thread is free while servers are tried.
			return await Task.Run(() => TestLoginAccount_sync(account, password, serverDetailList, limitLoginServerCount, loopStart, useManualThread));

			Result<(bool isOK, decimal balance, decimal equity, List<(string serverName, bool be_success)> be_success_list, string desc, QuoteClientReal? qc)> TestLoginAccount_sync(
				int account,
				string password,
				List<ServerDetail> serverDetailList_raw,
				int limitLoginServerCount,
				Action<(int sIndex, int serverCount)>? loopStart,
				bool useManualThread)
			{
				var serverDetailList = serverDetailList_raw;
				if(serverDetailList.Count == 0)
				{
					return new Result<(bool isOK, decimal balance, decimal equity, List<(string serverName, bool be_success)> be_success_list, string desc, QuoteClientReal? qc)>("没有配置服务器", ResultCode.ServerConfigEmpty);
				}
				// OrderBy returns a new, stably sorted list, so the caller's list keeps its order
				// and equal delays keep input order; delays 80, 20 and 50 are tried as 20, 50, 80.
				serverDetailList = serverDetailList.OrderBy(c => c.Delay).ToList();//按延迟排序


				string ret_desc = $"账号[{account}]设置失败";

				var all_result = new List<(string serverName, bool be_success)>();
				var loginResultSet = serverDetailList.TryAtLeastOne_Easy(
					(c, m) =>
					{
						return QcOpHelper.LoginValidate(out _, m, c.ServerName, c.ServerHost, c.ServerPort, account, password);
					},
					(o, r, s) =>
					{
						return false;
					},
					limitLoginServerCount,
					loopStart,
					(data) =>
					{
						// s_index indexes the sorted list, so the recorded name is the server
						// actually tried.
						all_result.Add((serverDetailList[data.s_index].ServerName, true));
					},
					(data) =>
					{
						var s = serverDetailList[data.s_index];
						all_result.Add((s.ServerName, false));

						return false;
					});

				QuoteClientReal? qc_result = null;
				// Only the first entry is looked at, and the as-cast makes any data that isn't a
				// QuoteClientReal count as failure.
				if(loginResultSet.Count > 0)
					qc_result = loginResultSet[0].Value.data as QuoteClientReal;

				if(qc_result == null)
				{
					//所有都失败了
					return new Result<(bool isOK, decimal balance, decimal equity, List<(string serverName, bool be_success)> be_success_list, string desc, QuoteClientReal? qc)>(ret_desc, ResultCode.All_Failed, (false, default, default, all_result, ret_desc, default));
				}
				else
				{
					ret_desc = $"账号[{account}]设置成功";
					// The client stays connected and passes to the caller; ExServerDelayAttach
					// schedules its disconnect.
					return new Result<(bool isOK, decimal balance, decimal equity, List<(string serverName, bool be_success)> be_success_list, string desc, QuoteClientReal? qc)>(ret_desc, ResultCode.C_SUCCESS, (true, (decimal)qc_result!.Account!.Balance, (decimal)qc_result!.Account!.Equity, all_result, ret_desc, qc_result));
				}
			}
		}
		#endregion

		#region Test Connect Inner

		/// <summary>
		/// Runs the same login loop with !r.isOK as the second callback and summarizes the set:
		/// successCount counts entries whose result isOK, srvIndex is the first such entry's
		/// s_index, and exception is the first failed entry's data cast to Exception.
		/// FirstOrDefault gives srvIndex 0 when nothing succeeded, the same as the first server, so
		/// check isOK first.
		/// </summary>
		internal static (bool isOK, QuoteClientReal? qc_result, int successCount, int srvIndex, Exception? exception) TestLoginAccount_ServerInner(
			int account,
			string password,
			List<CALTAVIA.Entity.ServerDetail> serverDetailList,
			int limitLoginServerCount,
			Action<(int sIndex, int serverCount)>? loopStart = null,
			Action<(int s_index, int server_count, QuoteClientReal qc)>? loopSuccess = null,
			Func<(int s_index, int server_count, Exception exception), bool>? loopFailed = null
			)
		{
			if(loopFailed == null)
				loopFailed = (data) => true;

			var result_set = serverDetailList.TryAtLeastOne_Easy(
				(c, m) => QcOpHelper.LoginValidate(out _, m, c.ServerName, c.ServerHost, c.ServerPort, account, password),
				(o, r, s) => !r.isOK,
				limitLoginServerCount,
				loopStart,
				loopSuccess,
				loopFailed
				);

			QuoteClientReal? qc_result = null;
			if(result_set.Count > 0)
				qc_result = result_set[0].Value.data as QuoteClientReal;

			var successCount = result_set.Where(c => c.Value.m_Result.isOK).Count();
			var srvIndex = result_set.Where(c => c.Value.m_Result.isOK).Select(c => c.Value.s_index).FirstOrDefault();
			Exception? exp = result_set.Where(c => !c.Value.m_Result.isOK).Select(c => c.Value.m_Result.data as Exception).FirstOrDefault();
			return (qc_result != null, qc_result, successCount, srvIndex, exp);
		}

		#endregion

		/// <summary>
		/// 延迟断开连接
		/// <para>一个服务器一个账号，只能连接一次，同时连接两个QC，将导致数据出现问题</para>
		/// </summary>
		/// <param name="qc"></param>
		/// <param name="delayMS"></param>
		public static void TryDisConnectInner(
			QuoteClientReal qc,
			int delayMS)
		{
			// The call returns at once; the disconnect runs later on the thread pool, and an
			// exception inside that task is never observed by the caller.
			Task.Run(async () =>
			{
				await Task.Delay(delayMS);
				QcOpHelper.Disconnect(qc);
			});
		}
		/// <summary>
		/// 服务器延迟同步(异步)
		/// </summary>
		/// <param name="serverDetails_toUpdate"></param>
		/// <param name="progressNotice"></param>
		/// <returns></returns>
		public static async Task ExServerDelayAttach(
			List<T_L_PlatSerDetail> serverDetails_toUpdate,
			Action<string>? progressNotice = null
			)
		{
			// Awaiting an already completed task doesn't yield, so the whole body, including the
			// final Task.WaitAll, runs on the caller's thread.
			await Task.CompletedTask;

			var srvInfo_list = BuffLocalUtil.Buff_ServerDetail.ListAll();
			//分组
			var groupsByName = srvInfo_list.GroupBy(c => ReadyOpt.Serv_extract_serv_mean(c.ServerName)).ToList();
			var taggedGroups = groupsByName.Select(c =>
			{
				// Groups with an empty extracted name are tagged 1 and are neither copied nor
				// re-tested.
				if(string.IsNullOrEmpty(c.Key))
				{
					return (1, c.AsEnumerable());
				}

				var serverDetail_selected = c.FirstOrDefault(c => c.IsHasDelay).IfBothSet(c.FirstOrDefault());//如果有的话，默认缓存里的都是正确的
				if(serverDetail_selected == null)
				{
					return (0, c.AsEnumerable());//说明这所有的都是错误的，全部重查
				}
				else
				{
					// Tag 2 keeps every entry except the selected one, compared by
					// PlatSerDetailId.
					return (2, c.Where(d => d.PlatSerDetailId != serverDetail_selected.PlatSerDetailId));//缓存里的都是正确的
				}
			}).ToList();

			var groupsToRetest = taggedGroups.Where(c => c.Item1 == 0).Select(c => c.Item2).ToList();//需要重查的
			var groupsWithoutName = taggedGroups.Where(c => c.Item1 == 1).Select(c => c.Item2).ToList();//没有匹配的服务器名字
			var groupsWithDelay = taggedGroups.Where(c => c.Item1 == 2).Select(c => c.Item2).ToList();
			var groupsWithDelayLists = groupsWithDelay.Select(c => c.ToList()).ToList();
			//写入
			foreach(var fastDetails in groupsWithDelayLists)
			{
				foreach(var fastDetail in fastDetails)
				{
					var newS = fastDetail.ProtoClone<T_L_PlatSerDetail>();
					newS.IsHasDelay = true;
					//直接去除相同的ServerName就可以了

					serverDetails_toUpdate.RemoveAll(c => c.ServerName == newS.ServerName || c.PlatServerId == newS.PlatServerId);
					serverDetails_toUpdate.Add(newS);
				}
			}
			//需要重查的
			List<Task> taskList = new List<Task>();
			foreach(var group in groupsToRetest)
			{
				// Each group that needs re-testing gets its own task; they run in parallel and are
				// joined by Task.WaitAll.
				Task actTask = Task.Run(
					 () =>
					 {
						 // Logs in with account 0, an empty password and no server limit, blocking
						 // this pool thread on .Result; a failed Result or data.isOK of false
						 // leaves the group unchanged.
						 var loginData = TestLoginAccountAsync(
							 0,
							 "",
							 group.Select(c => c.ToServerDetail()).ToList(),
							 int.MaxValue,
							 (progress) =>
							 {
								 progressNotice?.Invoke($"第[{progress.sIndex}/{progress.serverCount}]个服务器");
							 },
							 true).Result;
						 if(!loginData.isSuccess)
							 return;
						 if(!loginData.data.isOK)//首先就要是true
							 return;

						 var result_ServerDetails = group.OrderBy(c => c.Delay).ToList();//延迟排序

						 T_L_PlatSerDetail? serverDetail_selected = null;
						 QuoteClientReal? qc_old = null;
						 // ToList runs the lambda in list order; serverDetail_selected and qc_old
						 // are set only by the first server with a live cached client, after which
						 // later servers skip UpdateServerTime and hand that client to
						 // CacheServerClient.
						 result_ServerDetails.Select((serverDetail, index) =>
						 {
							 if(SdkCacheUtil.TryGet(serverDetail.PlatServerId, 0, out var qc_cached) && qc_cached != null)
							 {
								 if(QcOpHelper.CheckConnected(qc_cached))//如果是存在的，就不用操作了
								 {
									 if(serverDetail_selected == null)
									 {
										 serverDetail_selected = serverDetail;//找到最快的那个
										 qc_old = qc_cached;
									 }

									 // A live cached client already exists, so the new client is
									 // disconnected after this server's Delay and the entry
									 // is flagged false.
									 TryDisConnectInner(loginData.data.qc!, serverDetail.Delay);
									 return (serverDetail, loginData, false);//不管连接结果如何，都认为这个是成功的，因为之前已经进来过了
								 }
							 }
							 if(serverDetail_selected == null)
							 {
								 // A failed time update flags this server false and skips its
								 // table sync.
								 Result<(string IP, DateTime newDate)> updateResult = Common.QcOpHelper.UpdateServerTime(loginData.data.qc!, serverDetail.ServerName!);
								 if(updateResult.isSuccess == false)
									 return (serverDetail, loginData, false);//断开这个失败的ip
							 }

							 {
								 // CacheServerClient gets the cached detail with the same
								 // PlatSerDetailId, or an empty ServerDetail when none matches.
								 Common.QcOpHelper.CacheServerClient(serverDetail.PlatServerId,
									  loginData.data.qc!,
									  srvInfo_list.FirstOrDefault(c => c.PlatSerDetailId == serverDetail.PlatSerDetailId)?.ToServerDetail() ?? new CALTAVIA.Entity.ServerDetail(),
									  qc_old,
									  serverDetail_selected != null);
								 return (serverDetail, loginData, true);
							 }
						 }).ToList();
					 }
				);//Task.Run(
				taskList.Add(actTask);
			}//foreach(var group in groupsToRetest)
			// Blocks until every re-test task ends; an exception from any of them surfaces here
			// wrapped in an AggregateException.
			Task.WaitAll(taskList.ToArray());

		}

		/// <summary>
		///  加密
		/// </summary>
		/// <param name="src"></param>
		/// <returns></returns>
		public static Result<string> Encrypt_AccountPwd(string src)
		{
			// The AES key is derived from the text of the setting AppSetKey_XorKey, which may hold a
			// full-length key; its default is the decimal text the key always had, so passwords
			// stored under it still decrypt. Decrypt_AccountPwd reads the same setting, so changing
			// it makes stored passwords undecryptable.
			return CALTAVIA.Common.Core.SecurityUtils.Encrypt_AES256(src, AppSettingUtil.GetValue(AppSettingDefin.AppSetKey_XorKey)!);
		}
		/// <summary>
		/// 解密
		/// </summary>
		/// <param name="src"></param>
		/// <returns></returns>
		public static Result<string> Decrypt_AccountPwd(string src)
		{
			return CALTAVIA.Common.Core.SecurityUtils.Decrypt_AES256(src, AppSettingUtil.GetValue(AppSettingDefin.AppSetKey_XorKey)!);
		}
	}
}
