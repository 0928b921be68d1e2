/*
 * Reads a broker server file as UTF-16 lines and builds a D_SrvServerConfig with the server name,
 * the login account number and a list of server entries. The account from the first <login> line
 * must match a prefix pattern in cached center config rows whose SInt0 is 1. GetBrokerConfig does
 * that check and also supplies a fallback name and an area value. Entries come from <ip> tags, or
 * from one <dmzftt> host and port when no line starts with <ip>, and are then deduplicated by IP
 * or filtered against the area value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime;
using System.Text;
using System.Text.RegularExpressions;
using CALTAVIA.Buffer.Cache;
using CALTAVIA.Common.Core;
using CALTAVIA.Entity;
using CALTAVIA.Entity.DbModel;
using CALTAVIA.Infrastructure.Core;

namespace CALTAVIA.Center
{
	/// <summary>
	/// 平台服务器操作帮助类
	/// </summary>
	public class PlatSrvFileHelper
	{
		/// <summary>
		/// 获取客户端发来的 srv 文件中的内容 <see cref="D_ServerDetail"/>
		/// </summary>
		/// <param name="srvPath"></param>
		/// <param name="isLocal">true:只收集广州IP段的数据,false:只收集指定IP段的数据</param>
		/// <param name="isDistinct">为true时，会按IP排序去重</param>
		/// <returns></returns>
		public static Result<D_SrvServerConfig> GetSrvFileDataList(
			string srvPath,
			bool isLocal,
			bool isDistinct)
		{
			Result<D_SrvServerConfig> result = new Result<D_SrvServerConfig>();
			// A missing file throws here instead of producing a failed Result.
			var allData = File.ReadAllLines(srvPath, Encoding.Unicode).ToList();

			#region Match

			// Group 1 captures the host as the shortest non-whitespace run before <port> (so it
			// stays inside one entry when lines are joined) and group 2 the numeric port.
			var pattern_domainInfo = $@"<dmzftt>([\S]+?)<port>([\d]+)</port></dmzftt>";
			#endregion

			var loginLines = allData.Where(c => c.Contains("<login>")).ToList();
			if(loginLines == null || loginLines.Count == 0)
			{
				result.desc = "未找到服务器登录信息";
				result.code = ResultCode.Not_Data;
				return result;
			}
			else
			{
				//需要判断如下格式： ip.<login>123456</login><Server>Broker-Demo01</Server><ip>203.0.113.10:443</ip>\r\n
				long.TryParse(loginLines[0]?.Replace("ip.", "")?.Replace("<login>", "")?.Replace("</login>", "")?.Trim(), out var accountNo);
				if(accountNo == 0)
				{
					result.desc = "未找到服务器的登录帐号";
					result.code = ResultCode.Not_Data;
					return result;
				}

				// With no matching config row the failure desc is "Not_Data"; on a match desc is
				// the row's SText3, the name fallback below.
				var brokerConfig = GetBrokerConfig(Convert.ToString(accountNo), 1);
				if(!brokerConfig.status)
					return new Result<D_SrvServerConfig>(brokerConfig.desc, ResultCode.C_FAILED);

				// Every entry built from <ip> tags gets port 443; only the <dmzftt> path reads its
				// port from the file.
				int port = 443;
				string server_name;
				var serverNameLine = allData.Where(c => c.Contains("<Server>") && c.Contains("</Server>")).FirstOrDefault();

				if(serverNameLine.IsNullOrEmpty())
				{
					server_name = $"{brokerConfig.desc}-Demo";
				}
				else
				{
					server_name = serverNameLine!.Replace("<Server>", "").Replace("</Server>", "").Trim();
				}

				//解析服务器数据
				var ipPortArr = allData.Where(c => c.StartsWith("<ip>")).ToList();
				if(ipPortArr == null || ipPortArr.Count == 0)
				{
					// Lines are joined without separators and only the first match is used; the
					// port group is all digits, so Convert.ToInt32 throws only on overflow.
					var domainMatches = MathUtils.RegularMatch(string.Concat(allData), pattern_domainInfo);
					if(domainMatches == null || domainMatches.Count == 0)
					{
						result.desc = "找不到服务器信息";
						result.code = ResultCode.Not_Data;
						return result;
					}

					var ip = domainMatches[0].Groups[1].ToString()?.Trim();
					var portText = domainMatches[0].Groups[2].ToString()?.Trim();

					var detailList = new List<D_ServerDetail>();
					detailList.Add(
						new D_ServerDetail
						{
							ServerName = server_name,
							Host = ip ?? "",
							Port = Convert.ToInt32(portText),
						}
					);
					result.data = new D_SrvServerConfig(server_name, accountNo, detailList);


					result.code = ResultCode.C_SUCCESS;
					return result;
				}

				string matchStr = "";
				foreach(var itr in ipPortArr)
					matchStr += itr;

				//正则匹配出 <ip></ip> 的内容
				var matchList = MathUtils.RegularMatch(matchStr, @"<ip>(.*?)</ip>");
				if(matchList.Count == 0)
				{
					result.desc = "找不到服务器地址信息";
					result.code = ResultCode.Not_Data;
					return result;
				}

				//以下为本地数据收集
				if(isDistinct)
				{
					result.desc = "根据IP去重";
					result.code = ResultCode.C_SUCCESS;

					List<string> ips = new List<string>();
					foreach(Match item in matchList)
					{
						string[] infos = item.ToString().Replace("<ip>", "").Replace("</ip>", "").Trim().Split(' ');
						ips.Add(infos[0].Split(':')[0]);
					}

					ips = ips.Distinct().ToList();

					List<D_ServerDetail> detailList = new List<D_ServerDetail>();
					foreach(Match item in matchList)
					{
						string[] infos = item.ToString().Replace("<ip>", "").Replace("</ip>", "").Trim().Split(' ');
						// An IP is removed once it has produced an entry, so only the first tag
						// carrying it is kept.
						ips.RemoveAll(i =>
						{
							if(infos[0].Split(':')[0] == i)
							{
								detailList.Add(
									new D_ServerDetail
									{
										Host = infos[0].Split(':')[0],
										ServerName = String.Join(' ', infos.ToList().GetRange(1, infos.Length - 1)),
										Port = port,
									});
								return true;
							}

							return false;
						});
					}

					result.data = new D_SrvServerConfig(server_name, accountNo, detailList);
					return result;
				}

				var (status, broker, area) = GetBrokerConfig(Convert.ToString(accountNo), 1);
				if(!status)
					return new Result<D_SrvServerConfig>(broker, ResultCode.C_FAILED);

				// With isLocal true only tags whose text contains area as a string are kept,
				// otherwise only those that don't.
				var filteredMatches = matchList.FindAll(c =>
				{
					if(isLocal)
					{
						if(c.ToString().Contains(area.ToString()))
							return true;
					}
					else
					{
						if(c.ToString().Contains(area.ToString()) == false)
							return true;
					}
					return false;
				});
				if(filteredMatches.Count > 0)
				{
					// TryAdd keeps one key per IP even when tags repeat it.
					Dictionary<string, bool> isLocal_pair = new Dictionary<string, bool>();

					//标记了是否为内网数据
					foreach(Match item in filteredMatches)
					{
						string ip = item.ToString().Replace("<ip>", "").Replace("</ip>", "").Split(' ')[0].Split(':')[0];

						isLocal_pair.TryAdd(ip, false);
					}


					List<Match> IPMatchs = new();
					foreach(Match item in filteredMatches)
					{
						string ip = item.ToString().Replace("<ip>", "").Replace("</ip>", "").Split(' ')[0].Split(':')[0];

						if(isLocal_pair[ip])//只处理本地数据
							continue;

						//判断是否属于相同类型的Ip
						var pattern = "";
						for(int j = 0; j < ip.Split('.').Length - 2; j++)
							pattern += $"({ip.Split('.')[j]}.)";
						pattern += "([0-9]{1,})\\.([0-9]{1,})";
						IPMatchs.Add(new Regex(pattern).Match(matchList[0].ToString()));//将matchList的第一位服务器作为参考 判断筛选出的ip是否和参考ip相同
					}

					List<D_ServerDetail> detailList = new List<D_ServerDetail>();
					foreach(Match item in filteredMatches)
					{
						string[] infos = item.ToString().Replace("<ip>", "").Replace("</ip>", "").Trim().Split(' ');

						string ip = infos[0].Split(':')[0];

						//本地公司数据
						{
							// Each reference match is removed by the first tag whose IP contains
							// its value, so detailList gets at most one entry per reference match.
							IPMatchs.RemoveAll(i =>
							{
								if(ip.Contains(i.Value))
								{
									detailList.Add(
										new D_ServerDetail
										{
											Host = ip,
											ServerName = String.Join(' ', infos.ToList().GetRange(1, infos.Length - 1)),
											Port = port,
										});
									return true;
								}
								else
								{
									return false;
								}
							});
						}
					}//foreach(Match item in matchList)

					result.data = new D_SrvServerConfig(server_name, accountNo, detailList);
					result.code = ResultCode.C_SUCCESS;
					result.isSuccess = true;
				}
				else
				{
					result.desc = "未收集到任何ip";
					result.code = ResultCode.Not_Data;
				}

			}

			return result;
		}

		/// <summary>
		/// Returns the first cached row with SInt0 equal to category whose SText4, used as an anchored
		/// prefix followed only by digits, matches the account; SText4 "8|9" matches 812345. Desc
		/// is the row's SText3, and no match gives (false, "Not_Data", category).
		/// </summary>
		static (bool status, string desc, int area) GetBrokerConfig(string account, int category)
		{
			account = account.Trim();
			var configs = BuffLocalUtil.Buff_CenterConfig.ListAll().Where(s => s.SInt0 == category).ToList();
			foreach(var item in configs)
			{
				if(new Regex($"^({item.SText4})[0-9]*$").IsMatch(account))
				{
					return (true, item.SText3!, item.SInt0!.Value);
				}
			}

			return (false, "Not_Data", category);
		}
	}
}
