/*
 * Registers RechargeView with the gate, under mediator id 17 unless another id is passed.
 */
using MVC.entrance.gate;

public class RechargeMediator : ViewMediator
{
    public RechargeMediator(RechargeView view, uint id = 17) : base(id, view)
    {
    }
}
