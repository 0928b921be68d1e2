/*
 * Wraps a QuoteClientReal connection: online checks, order comments that link a copied order to
 * its source account and ticket, open and closed order fetches, lot normalisation, trading-hours
 * checks and order open, modify and close. The fetch and trade methods share one retry scheme
 * keyed on exact exception messages. "NoFind" means no data, "Invalid price" gets one retry after
 * ten seconds, and anything else sleeps, calls ReSendData and tries again. If ReSendData throws an
 * unexpected message, the client is removed from the in-memory and JSON registries by host and
 * account.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using TradingAPI.MT4Server;
using CALTAVIA.Entity;
using CALTAVIA.Infrastructure.Core;
using System.Collections.Generic;
using CALTAVIA.Buffer.Cache;
using System.Threading;
using CALTAVIA.Common.Core;
using ServerAPIExtend;

namespace CALTAVIA.Center
{
	/// <summary>
	/// 连接的帮助类
	/// </summary>
	public class QcHelper
	{
		public enum OnLineStatus
		{
			ONLINE = 0,
			OFFLINE = 1,
			UNKNOWN = 2
		}

		/// <summary>
		/// A null client, a missing account, a balance of zero or less, or Connected() false give
		/// OFFLINE. When IsConnected is true, LastOnTick's age decides: 90 seconds gives ONLINE and
		/// 150 gives UNKNOWN; otherwise the result is OFFLINE.
		/// </summary>
		public static OnLineStatus CheckOnlineStatus(QuoteClientReal qc)
		{
			if(qc == null || qc.Account == null)
				return OnLineStatus.OFFLINE;

			if(qc.Account.Balance <= 0)
				return OnLineStatus.OFFLINE;

			if(!qc.Connected())
				return OnLineStatus.OFFLINE;

			if(qc.IsConnected)
			{
				DateTime dt_now = DateTime.Now;
				// DateTime.Now is already local, so ToLocalTime leaves it unchanged; the tick
				// difference is meaningful only if LastOnTick is local time too.
				TimeSpan ts = new TimeSpan(dt_now.ToLocalTime().Ticks - qc.LastOnTick.Ticks);
				if(ts.TotalSeconds <= 120)
					return OnLineStatus.ONLINE;
				else
					return OnLineStatus.UNKNOWN;
			}

			return OnLineStatus.OFFLINE;
		}

		public static string GenerateComment(string preStr, int accountSrc, int ticketSrc, int no, char sign)
		{
			// The number opens with COMMENT_CONST.IB_COMMENT_CST and the sign, as ParseCommentNo
			// reads it: "IB+3.pre.mask.ticket,+".
			return $"{COMMENT_CONST.IB_COMMENT_CST}{sign}{no}.{preStr}.{BuffConfigUtil.SdkConfig.AccountMask(accountSrc, accountSrc.ToString().Length)}.{ticketSrc},{sign}";
		}

		public static string GenerateComment_Mid(int accountSrc, int ticketSrc)
		{
			return $"{BuffConfigUtil.SdkConfig.AccountMask(accountSrc, accountSrc.ToString().Length)}.{ticketSrc}";
		}

		/// <summary>
		/// 解析订单备注
		/// </summary>
		/// <param name="comment"></param>
		/// <returns></returns>
		public static (bool status, int? no, int? account, int? ticket, char? sign) ParseComment(string comment)
		{
			if(comment == null)
			{
				return (false, null, null, null, null);
			}

			// Needs, in turn, a leading number from ParseCommentNo, a comma followed by + or -
			// (its sign is kept), and then the dotted or space-separated form; any failure returns
			// status false with all nulls; the account (a mask, 0 for some accounts) must not be
			// negative and the ticket must be positive.
			var orderCmtInfo = ParseCommentNo(comment);
			if(orderCmtInfo.status == false)
				return (false, null, null, null, null);

			//去末尾的 OP判断
			char sign = default;
			var match_op = Regex.Match(comment, @"(,[+-])");
			if(match_op.Success)
			{
				sign = match_op.Value[1];
			}
			else
			{
				return (false, null, null, null, null);
			}

			int account, ticket;
			string[] commentAry;
			if(comment.Contains("."))
			{
				if(comment.Contains(COMMENT_CONST.IB_COMMENT_CST) == false)
					return (false, null, null, null, null);

				commentAry = comment.Split('.');
				// The third dot-separated part is the account and the fourth, up to the comma, the
				// ticket; non-numeric text there makes Convert.ToInt32 throw, uncaught here.
				account = Convert.ToInt32(commentAry[2]);
				ticket = Convert.ToInt32(commentAry[3].Split(',')[0]);

				if(account >= 0 && ticket > 0)
					return (true, orderCmtInfo.orderCommentNo, account, ticket, sign);
			}
			else
			{
				if(comment.Contains(COMMENT_CONST.IB_COMMENT_CST))
					return (false, null, null, null, null);

				commentAry = comment.Split(' ');
				var accountInt64 = Convert.ToInt64(commentAry[commentAry.Length - 1].Replace(COMMENT_CONST.IB_COMMENT_CST, "").Replace(".0", ""));
				account = (int)(accountInt64 / 10000000);
				ticket = (int)(accountInt64 - (long)account * 10000000);

				if(account > 0 && ticket > 0)
					return (true, orderCmtInfo.orderCommentNo, account, ticket, sign);
			}

			return (false, null, null, null, null);
		}

		/// <summary>
		/// 只解析数字
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		static (bool status, int? orderCommentNo) ParseCommentNo(string str)
		{
			//正则表达，把 Reject to retransmit - 3.IB+.1 后面的数字提出出来
			if(str.Contains(COMMENT_CONST.IB_COMMENT_CST) == false)
				return (false, null);

			// The match must start the text: the constant, + or -, then digits. Swapping + for -
			// lets one Replace strip either sign, so "+12" yields 12; no digits fails TryParse and
			// 0 is rejected.
			var match = Regex.Match(str, $@"^{COMMENT_CONST.IB_COMMENT_CST}[+-][0-9]*");
			if(match.Success)
			{
				var numberText = match.Value.Replace('+', '-').Replace(COMMENT_CONST.IB_COMMENT_CST + "-", "");
				if(int.TryParse(numberText, out var num))
				{
					if(num > 0)
						return (true, num);
				}
			}

			return (false, null);
		}

		/// <summary>
		/// 账号掩码
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>
		static string MaskAccount(int source)
		{
			// Accounts above AccountSalt read as an int are masked with the salt as second
			// argument; others come back as plain digits.
			if(source > BuffConfigUtil.SdkConfig.AccountSalt.ToInt())
			{
				return BuffConfigUtil.SdkConfig.AccountMask(source, BuffConfigUtil.SdkConfig.AccountSalt.ToInt());
			}

			return source.ToString();
		}

		/// <summary>
		/// 获取所有的 未关闭的 订单
		/// </summary>
		/// <param name="qc"></param>
		/// <returns></returns>
		public static List<Order> GetOpenOrders_All(QuoteClientReal qc)
		{
			// Fetches open orders from now minus GetOrderLastDuration to one day ahead. "NoFind"
			// gives an empty list. Any other error waits three seconds, calls ReSendData and
			// fetches once more; if that fails too the list is emptied, and a message other than
			// "NoFind" also removes the client.
			var openOrders_in_server = new List<Order>();
			try
			{
				//只取完整数据
				openOrders_in_server.AddRange(qc.GetOpenOrders2(qc.sAccount, (DateTime.Now - BuffConfigUtil.SdkConfig.GetOrderLastDuration).ToLocalTime(), DateTime.Now.ToLocalTime().AddDays(1)));
			}
			catch(Exception exFirst)
			{
				Thread.Sleep(3000);
				switch(exFirst.Message)
				{
					case "NoFind":
						{
							openOrders_in_server.Clear();

							break;
						}
					default:
						{
							try
							{
								qc.ReSendData();
								//获取最新订单数据

								openOrders_in_server.Clear();
								openOrders_in_server.AddRange(qc.GetOpenOrders2(qc.sAccount, (DateTime.Now - BuffConfigUtil.SdkConfig.GetOrderLastDuration).ToLocalTime(), DateTime.Now.ToLocalTime().AddDays(1)));
							}
							catch(Exception exLast)
							{
								switch(exLast.Message)
								{
									case "NoFind":
										openOrders_in_server.Clear();
										break;

									default:
										//异常退出
										if(qc.IP.ToString().Contains("."))
										{
											AppSingleDelegateUtil.RemoveClientsForExit(qc.IP.ToString(), qc.sAccount);
											JsonFileHelper.Json_RemoveClientsForExit(qc.IP.ToString(), qc.sAccount);
										}
										else
										{
											AppSingleDelegateUtil.RemoveClientsForExit(qc.Connection.Host, qc.sAccount);
											JsonFileHelper.Json_RemoveClientsForExit(qc.Connection.Host, qc.sAccount);
										}
										break;
								}
							}
							break;
						}
				}
			}
			return openOrders_in_server;
		}

		/// <summary>
		/// 获取所有的 已关闭的 订单
		/// </summary>
		/// <param name="qc"></param>
		/// <returns></returns>
		public static List<Order> GetCloseOrders_All(QuoteClientReal qc, DateTime from, DateTime end)
		{
			// Loops until the history fetch succeeds, returning an empty list on "NoFind". Other
			// errors wait a second, call ReSendData, clear and retry, with no limit while
			// ReSendData succeeds. If ReSendData throws, the loop ends with an empty list;
			// messages other than "NoFind" remove the client, keyed here always by the IP text.
			List<Order> allCloseOrderList = new List<Order>();
			while(true)
			{
				try
				{
					//只取完整数据
					allCloseOrderList.AddRange(qc.GetOrdersHistory(qc.sAccount, from, end));
					break;
				}
				catch(Exception ex)
				{
					if(ex.Message.Equals("NoFind"))//表示没有找到
					{
						return allCloseOrderList;
					}
					else
					{
						try
						{
							Thread.Sleep(1000);
							qc.ReSendData();
							//获取最新订单数据
							allCloseOrderList.Clear();
							continue;
						}
						catch(Exception ex2)
						{
							if(ex2.Message.Equals("NoFind"))
								Thread.Sleep(1000);
							else
							{
								//移除连接对象
								AppSingleDelegateUtil.RemoveClientsForExit(qc.IP.ToString(), qc.sAccount);
								JsonFileHelper.Json_RemoveClientsForExit(qc.IP.ToString(), qc.sAccount);
							}
							break;
						}
					}
				}
			}
			return allCloseOrderList;
		}

		public static decimal GetCorrectLots_Open(QuoteClientReal qc, string symbol, decimal custom_lot)
		{
			var lots_min = qc.Symbols[symbol].LOTS_MIN;
			var lots_step = qc.Symbols[symbol].LOTS_STEP;
			return GetCorrectLots_Open(custom_lot, (decimal)lots_min, (decimal)lots_step);
		}

		public static decimal GetCorrectLots_Open(decimal custom_lot, decimal symbol_lot_min, decimal symbol_lot_step)
		{
			decimal result;
			//处理最小下单手数类型值大于等于2
			if(symbol_lot_min >= 2)
			{
				// Convert.ToInt32 rounds half to even: custom 0.3 with minimum 5 gives 1.5,
				// rounded to 2, then 2/5 = 0.4.
				result = Convert.ToInt32(custom_lot * symbol_lot_min) / symbol_lot_min;
			}
			else
			{
				if(symbol_lot_step >= 1)
				{
					decimal volume = custom_lot * symbol_lot_min;

					// Rounded up to a whole number of steps: 2.5 with step 1 gives 3.
					return Math.Ceiling(volume / symbol_lot_step) * symbol_lot_step;
				}
				else
				{
					// Counts whole steps up from the minimum, truncating toward zero in decimal (in
					// double, 0.3 with minimum and step 0.01 gave 0.29): custom 0.25, minimum 0.1,
					// step 0.1 gives 0.15/0.1 truncated to 1, so 0.2; custom 0.05 truncates -0.5 to 0
					// and gives the minimum 0.1.
					result = symbol_lot_min + (int)((custom_lot - symbol_lot_min) / symbol_lot_step) * symbol_lot_step;
				}
			}
			return result;
		}

		static int SelectLastBidOrder(QuoteClientReal qc, string symbol)
		{
			qc.SelectOrder((int)qc.Symbols[symbol].LastBidTime);
			return (int)qc.Symbols[symbol].LastBidTime;
		}

		/// <summary>
		/// The sign compares the current Bid for buys, or Ask for sells, with the open price and
		/// scales GetProfitPoint; other order types, and a price equal to the open price, give 0.
		/// </summary>
		public static double GetOrderProfitPoint(QuoteClientReal qc, Order order)
		{
			switch(order.Type)
			{
				case Op.Buy:
					return Math.Sign(qc.Symbols[order.Symbol].Bid - order.OpenPrice) * qc.Trans.GetProfitPoint(order);
				case Op.Sell:
					return Math.Sign(order.OpenPrice - qc.Symbols[order.Symbol].Ask) * qc.Trans.GetProfitPoint(order);
				default:
					return 0;
			}
		}

		/// <summary>
		/// 是交易时间吗？
		/// </summary>
		/// <param name="currServerTime"></param>
		/// <returns></returns>
		public static bool BeTradeTime(DateTime currServerTime)
		{
			// Maps DayOfWeek, where Sunday is 0, to Monday 1 through Sunday 7: Sunday gives
			// (0+6)%7+1 = 7, Monday gives 1.
			int date_of_week = (((int)currServerTime.DayOfWeek) + 6) % 7 + 1;
			// Sorts windows by day*100 + hour*10 + minute, e.g. Tuesday 3:20 gives 200+30+20 =
			// 250; the first window containing the time returns false.
			var windows = BuffConfigUtil.SdkConfig.OrderMarketInvalidTimes.OrderBy(c => (int)c.Start_DayOfWeek * 100 + c.Start_Hour * 10 + c.Start_Minute).ToArray();

			for(int i = 0; i < windows.Length; i++)
			{
				DateTime yesterday = currServerTime.AddDays(-1.0);
				TimeInfo timeInfo = windows[i];
				DateTime inTimes = (DateTime)timeInfo.Start;
				DateTime inTimes2 = DateTime.MinValue;
				DateTime outTimes = (DateTime)timeInfo.End;
				DateTime outTimes2 = DateTime.MinValue;
				// A Monday-to-Sunday entry acts as a daily window with inclusive bounds, checked
				// for today and, one day earlier, for yesterday; a start hour after the end hour
				// returns false at once.
				if(timeInfo.Start_DayOfWeek == DayOfWeek.Monday && timeInfo.End_DayOfWeek == DayOfWeek.Sunday)
				{
					if(timeInfo.Start_Hour > timeInfo.End_Hour)
					{
						return false;
					}

					inTimes = new DateTime(currServerTime.Year, currServerTime.Month, currServerTime.Day, timeInfo.Start_Hour, timeInfo.Start_Minute, timeInfo.Start_Second);
					outTimes = new DateTime(currServerTime.Year, currServerTime.Month, currServerTime.Day, timeInfo.End_Hour, timeInfo.End_Minute, timeInfo.End_Second);
					inTimes2 = new DateTime(yesterday.Year, yesterday.Month, yesterday.Day, timeInfo.Start_Hour, timeInfo.Start_Minute, timeInfo.Start_Second);
					outTimes2 = new DateTime(yesterday.Year, yesterday.Month, yesterday.Day, timeInfo.End_Hour, timeInfo.End_Minute, timeInfo.End_Second);
					if(currServerTime >= inTimes && currServerTime <= outTimes)
					{
						return false;
					}

					if(inTimes2 > DateTime.MinValue && outTimes2 > DateTime.MinValue && yesterday >= inTimes2 && yesterday <= outTimes2)
					{
						return false;
					}
				}
				else if(timeInfo.Start_DayOfWeek == timeInfo.End_DayOfWeek)
				{
					// A same-day window returns false at once when its start is after its end;
					// otherwise the inclusive range is tested on the window's own day only.
					if(timeInfo.Start > timeInfo.End)
					{
						return false;
					}

					inTimes = new DateTime(currServerTime.Year, currServerTime.Month, currServerTime.Day, timeInfo.Start_Hour, timeInfo.Start_Minute, timeInfo.Start_Second);
					outTimes = new DateTime(currServerTime.Year, currServerTime.Month, currServerTime.Day, timeInfo.End_Hour, timeInfo.End_Minute, timeInfo.End_Second);
					if(currServerTime.DayOfWeek == timeInfo.Start_DayOfWeek && currServerTime >= inTimes && currServerTime <= outTimes)
					{
						return false;
					}
				}
				else
				{
					// Other windows apply only when End_DayOfWeek is tomorrow's,
					// (DayOfWeek)((date_of_week + 1) % 7), and run from today's start time to
					// tomorrow's end time.
					if(timeInfo.End_DayOfWeek != (DayOfWeek)((date_of_week + 1) % 7))
					{
						continue;
					}

					inTimes = new DateTime(currServerTime.Year, currServerTime.Month, currServerTime.Day, timeInfo.Start_Hour, timeInfo.Start_Minute, timeInfo.Start_Second);
					outTimes = new DateTime(currServerTime.AddDays(1.0).Year, currServerTime.AddDays(1.0).Month, currServerTime.AddDays(1.0).Day, timeInfo.End_Hour, timeInfo.End_Minute, timeInfo.End_Second);
					if(currServerTime >= inTimes && currServerTime <= outTimes)
					{
						return false;
					}
				}
			}

			// With no matching window, including an empty list, it is trading time.
			return true;
		}

		public static bool BeTradeTime_Symbol(QuoteClientReal qc, DateTime currServerTime, string symbol)
		{
			// A default time, no positive LastBidTime, or any exception give false;
			// LastProcessTime is set on the client as a side effect, while the window check uses
			// only currServerTime.
			if(currServerTime.IsNullOrDefault())
				return false;//服务器不在线？

			try
			{
				if(qc.Symbols[symbol].LastBidTime <= 0)
					return false;

				qc.LastProcessTime = TimeHelper.ConvertTime(qc.Symbols[symbol].LastBidTime);

				return BeTradeTime(currServerTime);
			}
			catch
			{
				return false; //获取失败算非交易时间，返回false
			}
		}

		/// <summary>
		/// 打开订单
		/// </summary>
		/// <param name="qc"></param>
		/// <param name="symbol">商品名称</param>
		/// <param name="type">开仓类型 Buy or Sell</param>
		/// <param name="lots">仓位的交易量（手/Lots）</param>
		/// <param name="comment"></param>
		/// <returns>订单号和订单信息</returns>
		public static CALTAVIA.Entity.Result<(string ticket, Order order)> OpenOrder(QuoteClientReal qc, string symbol, Op type, double lots, string comment)
		{
			// USD symbols are sent at the current Bid, others with price 0. "Invalid price" gets
			// one retry after a blocking ten-second wait, and that retry's exception is recorded,
			// not thrown. Other errors wait three seconds, call ReSendData and try once more; a
			// second refusal (a lasting one: no money, a bad volume) is recorded with its message as
			// the ticket. If ReSendData throws, "NoReOrder" is recorded as an error, "Invalid price"
			// counts as success with ticket "0" and no order, and anything else removes the client
			// and records the error.
			var result = new CALTAVIA.Entity.Result<(string ticket, Order order)>();

			SymbolType symbolType = GetSymbolType(symbol);

			decimal price = 0;
			bool resent = false;
			while(true)
			{
				try
				{
					result.data.order = qc.OpenOrder(symbol,
						type,
						lots,
						symbolType == SymbolType.DIRECT_TRADE ? Convert.ToDecimal(qc.Symbols[symbol].Bid) : price,
						default,
						0,
						0,
						comment);

					if(result.data.order != null)
					{
						result.isSuccess = true;
						result.data.ticket = result.data.order.Ticket.ToString();
					}
					else
					{
						result.isSuccess = false;
					}
					break;
				}
				catch(Exception ex)
				{
					if(ex.Message == "Invalid price")
					{
						Task.Delay(10000).Wait();//等待10S
						try
						{
							result.data.order = qc.OpenOrder(symbol,
								type,
								lots,
								symbolType == SymbolType.DIRECT_TRADE ? Convert.ToDecimal(qc.Symbols[symbol].Bid) : price,
								default,
								0,
								0,
								comment);

							if(result.data.order != null)
							{
								result.isSuccess = true;
								result.data.ticket = result.data.order.Ticket.ToString();
							}
							else
							{
								result.isSuccess = false;
							}
						}
						catch(Exception exx)
						{
							result.data.ticket = exx.Message;
							// The message becomes the ResultCode when it names one, otherwise
							// ServerError, and is also stored as the ticket.
							result.SetErr("Invalid price", Enum.TryParse<ResultCode>(exx.Message, out var priceCode) ? priceCode : ResultCode.ServerError, exx);
						}
						break;
					}
					else
					{
						if(resent)
						{
							result.data.ticket = ex.Message;
							result.SetErr("Refused after re-sending data", Enum.TryParse<ResultCode>(ex.Message, out var lastCode) ? lastCode : ResultCode.ServerError, ex);
							break;
						}
						resent = true;
						Thread.Sleep(3000);
						try
						{
							qc.ReSendData();
							//获取最新订单数据

							continue;
						}
						catch(Exception ex2)
						{
							switch(ex2.Message)
							{
								case "NoReOrder":
									result.data.ticket = ex2.Message;
									result.SetErr("No any re order.", Enum.TryParse<ResultCode>(ex2.Message, out var reOrderCode) ? reOrderCode : ResultCode.ServerError, ex2);
									break;

								case "Invalid price":
									//这种情况也算成功，可能会出现负滑点
									result.isSuccess = true;
									result.data.ticket = "0";
									break;

								default:
									//异常退出
									if(qc.IP.ToString().Contains("."))
									{
										AppSingleDelegateUtil.RemoveClientsForExit(qc.IP.ToString(), qc.sAccount);
										JsonFileHelper.Json_RemoveClientsForExit(qc.IP.ToString(), qc.sAccount);
									}
									else
									{
										AppSingleDelegateUtil.RemoveClientsForExit(qc.Connection.Host, qc.sAccount);
										JsonFileHelper.Json_RemoveClientsForExit(qc.Connection.Host, qc.sAccount);
									}
									//记录起来
									result.data.ticket = ex2.Message;
									result.SetErr("No any re order.", Enum.TryParse<ResultCode>(ex2.Message, out var exitCode) ? exitCode : ResultCode.ServerError, ex2);
									break;
							}
							break;
						}
					}
				}
			}

			return result;
		}

		public enum SymbolType// 交易对类型
		{
			DIRECT_TRADE = 0,  // 直接货币对 USD交易对，交易价格 price = bid
			INDIRECT_TRADE = 1,// 间接货币对 非USD交易对
			CROSS_TRADE = 2,   // 交叉盘 任意两个名称的交易对                      暂时不支持，直接FINISHED了
		}

		static Dictionary<string, bool> GetCurrencyPairs(string symbol)
		{
			return null;
		}

		/// <summary>
		/// Case-sensitive: "EURUSD" is DIRECT_TRADE, "EURJPY" and "eurusd" are INDIRECT_TRADE;
		/// CROSS_TRADE is never returned.
		/// </summary>
		static SymbolType GetSymbolType(string symbol)
		{
			if(symbol.Contains("USD") == false)
			{
				return SymbolType.INDIRECT_TRADE;
			}
			return SymbolType.DIRECT_TRADE;
		}

		public static CALTAVIA.Entity.Result<(string ticket, Order order)> ModifyOpenOrder(
			QuoteClientReal qc,
			int ticket,
			string symbol,
			Op type,
			double lots,
			double price,
			double stoploss,
			double takeprofit
			)
		{
			var result = new CALTAVIA.Entity.Result<(string ticket, Order order)>();
			bool resent = false;
			while(true)
			{
				try
				{
					result.data.order = qc.ModifyOrder(
						ticket,
						symbol,
						type,
						lots,
						price,
						stoploss,
						takeprofit
						);

					if(result.data.order != null)
					{
						result.isSuccess = true;
						result.data.ticket = result.data.order.Ticket.ToString();
					}
					else
					{
						result.isSuccess = false;
					}
					break;
				}
				catch(Exception ex)
				{
					if(ex.Message == "Invalid price")
					{
						Task.Delay(10000).Wait();//等待10S
						// Unlike in OpenOrder, this retry isn't inside a try, so its exception
						// reaches the caller.
						result.data.order = qc.ModifyOrder(
							ticket,
							symbol,
							type,
							lots,
							price,
							stoploss,
							takeprofit
							);

						if(result.data.order != null)
						{
							result.isSuccess = true;
							result.data.ticket = result.data.order.Ticket.ToString();
						}
						else
						{
							result.isSuccess = false;
						}
						break;
					}
					else
					{
						if(resent)
						{
							result.data.ticket = ex.Message;
							result.SetErr("Refused after re-sending data", Enum.TryParse<ResultCode>(ex.Message, out var lastCode) ? lastCode : ResultCode.ServerError, ex);
							break;
						}
						resent = true;
						Thread.Sleep(3000);
						try
						{
							qc.ReSendData();
							//获取最新订单数据

							continue;
						}
						catch(Exception ex2)
						{
							switch(ex2.Message)
							{
								case "NoReOrder":
									result.data.ticket = ex2.Message;
									result.SetErr("No any re Modify.", Enum.TryParse<ResultCode>(ex2.Message, out var reOrderCode) ? reOrderCode : ResultCode.ServerError, ex2);
									break;

								case "Invalid price":
									//这种情况也算成功，可能会出现负滑点
									result.isSuccess = true;
									result.data.ticket = "0";
									break;

								default:
									//异常退出
									if(qc.IP.ToString().Contains("."))
									{
										AppSingleDelegateUtil.RemoveClientsForExit(qc.IP.ToString(), qc.sAccount);
										JsonFileHelper.Json_RemoveClientsForExit(qc.IP.ToString(), qc.sAccount);
									}
									else
									{
										AppSingleDelegateUtil.RemoveClientsForExit(qc.Connection.Host, qc.sAccount);
										JsonFileHelper.Json_RemoveClientsForExit(qc.Connection.Host, qc.sAccount);
									}
									//记录起来
									result.data.ticket = ex2.Message;
									result.SetErr("No any re Modify.", Enum.TryParse<ResultCode>(ex2.Message, out var exitCode) ? exitCode : ResultCode.ServerError, ex2);
									break;
							}
							break;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// 用指定的 Ticket 平仓
		/// </summary>
		/// <param name="qc"></param>
		/// <param name="symbol"></param>
		/// <param name="ticket"></param>
		/// <param name="lots">平仓Lots，可小于开仓时的Lots</param>
		/// <param name="enableTry">异常后，是否开启重新尝试机制</param>
		/// <returns></returns>
		public static CALTAVIA.Entity.Result<(string ticket, Order order)> CloseOrder(
			QuoteClientReal qc,
			string symbol,
			int ticket,
			double lots,
			bool enableTry
			)
		{
			// lots may be less than the open lots to close part of the order; errors are handled
			// as in ModifyOpenOrder.
			var result = new CALTAVIA.Entity.Result<(string ticket, Order order)>();
			bool resent = false;
			while(true)
			{
				try
				{
					result.data.order = qc.CloseOrder(ticket, lots);
					if(result.data.order != null)
					{
						result.isSuccess = true;
						result.data.ticket = result.data.order.Ticket.ToString();
					}
					else
					{
						result.isSuccess = false;
					}
					break;
				}
				catch(Exception ex)
				{
					// With retries off, the first exception returns the result as a failure with
					// its message, and no order or ticket.
					if(enableTry == false)
					{
						result.SetErr(ex.Message, ResultCode.C_ORDER_CLOSE_QC_ERROR, ex);
						return result;
					}

					if(ex.Message == "Invalid price")
					{
						Task.Delay(10000).Wait();//等待10S
						// As in ModifyOpenOrder, an exception from this retry reaches the caller.
						result.data.order = qc.CloseOrder(ticket, lots);

						if(result.data.order != null)
						{
							result.isSuccess = true;
							result.data.ticket = result.data.order.Ticket.ToString();
						}
						else
						{
							result.isSuccess = false;
						}
						break;
					}
					else
					{
						if(resent)
						{
							result.data.ticket = ex.Message;
							result.SetErr("Refused after re-sending data", Enum.TryParse<ResultCode>(ex.Message, out var lastCode) ? lastCode : ResultCode.ServerError, ex);
							break;
						}
						resent = true;
						Thread.Sleep(3000);
						try
						{
							qc.ReSendData();
							//获取最新订单数据
							continue;
						}
						catch(Exception ex2)
						{
							switch(ex2.Message)
							{
								case "NoReOrder":
									result.data.ticket = ex2.Message;
									result.SetErr("No any", Enum.TryParse<ResultCode>(ex2.Message, out var reOrderCode) ? reOrderCode : ResultCode.ServerError, ex2);
									break;

								case "Invalid price":
									//这种情况也算成功，可能会出现负滑点
									result.isSuccess = true;
									result.data.ticket = "0";
									break;

								default:
									//异常退出
									if(qc.IP.ToString().Contains("."))
									{
										AppSingleDelegateUtil.RemoveClientsForExit(qc.IP.ToString(), qc.sAccount);
										JsonFileHelper.Json_RemoveClientsForExit(qc.IP.ToString(), qc.sAccount);
									}
									else
									{
										AppSingleDelegateUtil.RemoveClientsForExit(qc.Connection.Host, qc.sAccount);
										JsonFileHelper.Json_RemoveClientsForExit(qc.Connection.Host, qc.sAccount);
									}
									//记录起来
									result.data.ticket = ex2.Message;
									result.SetErr("No any", Enum.TryParse<ResultCode>(ex2.Message, out var exitCode) ? exitCode : ResultCode.ServerError, ex2);
									break;
							}
							break;
						}
					}
				}
			}
			return result;
		}
	}
}
