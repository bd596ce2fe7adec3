/*
 * Checks that Gate hands a notification to each registered mediator whose listReferNotification
 * includes its id, in registration order, and stops delivering to one once it is removed. Each
 * Listener appends "mediatorId:notifyId:body" to one shared log, so the final list shows both who
 * got what and in which order.
 */
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.interfaces;
using Xunit;

public class GateTests
{
    class Listener : ViewMediator
    {
        readonly uint[] ids;
        readonly List<string> log;

        public Listener(uint id, List<string> log, params uint[] ids) : base(id, null)
        {
            this.ids = ids;
            this.log = log;
        }

        public override IList<uint> listReferNotification()
        {
            return ids;
        }

        public override void handleNotification(INotification notification)
        {
            log.Add(id + ":" + notification.notifyId + ":" + notification.body);
        }
    }

    [Fact]
    public void DeliversInRegistrationOrderToEveryListenerAndNoneAfterRemoval()
    {
        List<string> log = new List<string>();
        // 9001 takes 70001 and 70002, 9002 takes only 70002, and 9003 takes only 70003. So "a"
        // reaches 9001 then 9002. "b" comes after 9001 is removed and reaches nobody. The bodiless
        // send reaches only 9002 and logs an empty body.
        Gate.instance.registerMediator(new Listener(9001, log, 70001, 70002));
        Gate.instance.registerMediator(new Listener(9002, log, 70002));
        Gate.instance.registerMediator(new Listener(9003, log, 70003));

        Gate.instance.sendNotification(70002, "a");
        Gate.instance.removeMediator(9001);
        Gate.instance.sendNotification(70001, "b");
        Gate.instance.sendNotification(70002);
        Gate.instance.removeMediator(9002);
        Gate.instance.removeMediator(9003);

        Assert.Equal(new[] { "9001:70002:a", "9002:70002:a", "9002:70002:" }, log);
    }
}
