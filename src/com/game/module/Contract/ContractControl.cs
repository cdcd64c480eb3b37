/*
 * Sends contract and one-key merge requests to the game server and handles their replies, keeping
 * ContractMode's cache of contracts by type and level in step with the server. A full info reply
 * replaces the cache, while a single-contract reply patches one entry. After either reply the
 * red-point tips are marked stale and recomputed, and UPDATE_CONTRACT_INFO is raised so listening
 * views refresh. Replies reach the private handlers through the message ids registered in
 * NetListener.
 */
namespace com.game.module.Contract
{
    using Com.Game.Module.Waiting;
    using com.game.Public.Message;
    using com.game.module.test;
    using com.net;
    using com.net.interfaces;
    using Proto;
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;

    public class ContractControl : BaseControl<ContractControl>
    {
        public ContractControl()
        {
        }

        protected override void NetListener()
        {
            AppNet.main.addCMD(0x5601, new NetMsgCallback(this.Func_86_1));
            AppNet.main.addCMD(0x5602, new NetMsgCallback(this.Func_86_2));
            AppNet.main.addCMD(0xe1f, new NetMsgCallback(this.Func_14_31));
        }

        public void ReqContractInfo()
        {
            // The reply is handled by Func_86_1.
            MemoryStream msdata = Module_86.write_86_1();
            AppNet.gameNet.send(msdata);
        }

        private void Func_86_1(INetData data)
        {
            ContractInfoMsg_86_1 msg = new ContractInfoMsg_86_1();
            msg.read(data.GetMemoryStream());
            // Clearing first makes the reply the whole state, so any type or level missing from it
            // drops out of the cache. If two entries share a type and level, the later one wins.
            Singleton<ContractMode>.Instance.dic.Clear();
            foreach (PContract contract in msg.list)
            {
                ContractType type = (ContractType) contract.type;
                if (!Singleton<ContractMode>.Instance.dic.ContainsKey(type))
                {
                    Singleton<ContractMode>.Instance.dic[type] = new Dictionary<int, PContract>();
                }
                Singleton<ContractMode>.Instance.dic[type][contract.lvl] = contract;
            }
            Singleton<ContractMode>.Instance.IsNeedUpdateTips = true;
            // Reading ShowTips just after setting IsNeedUpdateTips makes it rerun CheckRedPoint,
            // which refreshes the redPointDic that the view's tab dots read.
            Singleton<ContractMode>.Instance.ShowTips.ToString();
            Singleton<ContractMode>.Instance.DataUpdateWithParam(ContractMode.UPDATE_CONTRACT_INFO, null);
        }

        public void ReqContractDo(bool useGoods, uint type, uint lvl)
        {
            // type and lvl are cast to byte, so only their low eight bits are sent; for example,
            // 257 is sent as 1.
            MemoryStream msdata = Module_86.write_86_2(useGoods, (byte) type, (byte) lvl);
            AppNet.gameNet.send(msdata);
        }

        private void Func_86_2(INetData data)
        {
            ContractDoMsg_86_2 msg = new ContractDoMsg_86_2();
            msg.read(data.GetMemoryStream());
            // A nonzero code shows the error and leaves the cache unchanged.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            ContractType type = (ContractType) msg.type;
            Dictionary<int, PContract> contracts;
            Singleton<ContractMode>.Instance.dic.TryGetValue(type, out contracts);
            // A missing or empty per-type dictionary is replaced by a new one, which is stored
            // back into dic further down.
            if ((contracts == null) || (contracts.Count == 0))
            {
                contracts = new Dictionary<int, PContract>();
            }
            PContract contract;
            contracts.TryGetValue(msg.lvl, out contract);
            if (contract == null)
            {
                contract = new PContract();
                contract.lvl = msg.lvl;
                contract.type = msg.type;
                contract.n = msg.n;
                contracts.Add(contract.lvl, contract);
            }
            // For an existing entry this overwrites n with the server's count; a new entry already
            // holds it.
            contract.n = msg.n;
            Singleton<ContractMode>.Instance.dic[type] = contracts;
            Singleton<ContractMode>.Instance.IsNeedUpdateTips = true;
            Singleton<ContractMode>.Instance.ShowTips.ToString();
            Singleton<ContractMode>.Instance.DataUpdateWithParam(ContractMode.UPDATE_CONTRACT_INFO, null);
        }

        public void ReqComposite(List<POneKeyGemUpgrade> list)
        {
            // The waiting view stays open until Func_14_31 closes it, on both success and error.
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream msdata = Module_14.write_14_31(list);
            AppNet.gameNet.send(msdata);
        }

        private void Func_14_31(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            SmeltOneKeyMergeMsg_14_31 msg = new SmeltOneKeyMergeMsg_14_31();
            msg.read(data.GetMemoryStream());
            // On success nothing else is done here.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }
    }
}
