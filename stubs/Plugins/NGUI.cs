namespace NGUIStub { }
